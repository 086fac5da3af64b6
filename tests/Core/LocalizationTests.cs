/*
 * Checks Localization over the game's English texts: lookup by key, a missing key returned as it
 * is, and formatting with optional upper case. It also checks that a string that is no valid
 * format comes back unchanged and that a language without its own file falls back to English.
 * Finally it checks that TextLocalization translates a label and then removes itself.
 */
using Game.Localization;
using Game.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Core
{
	/// <summary>
	/// Texts come from the data file 002_Game/Resources/Localization/en.txt.
	/// </summary>
	public class LocalizationTests
	{
		public LocalizationTests()
		{
			GameResources.Use();
			// English is fixed here so the texts do not depend on the machine's language.
			Application.systemLanguage = SystemLanguage.English;
		}

		[Fact]
		public void KeyGivesItsTextAndMissingKeyGivesTheKey()
		{
			Assert.Equal("Cancel", Localization.GetText("CANCEL"));
			Assert.Equal("no/such_key", Localization.GetText("no/such_key"));
		}

		[Fact]
		public void FormattedTextFillsThePlacesAndUpperCasesOnRequest()
		{
			Assert.Equal("Level 7 required", Localization.GetFormattedText("NeedLvl", 7));
			Assert.Equal("LEVEL 7 REQUIRED", Localization.GetFormattedText("NeedLvl", true, 7));
		}

		[Fact]
		public void TextThatIsNoFormatForTheValuesIsGivenAsItIs()
		{
			// The "{0" placeholder is never closed, so the text is not a usable format and is
			// returned as given.
			Assert.Equal("{1} of {0", Localization.LocalizeFormat("{1} of {0", 3));
		}

		[Fact]
		public void LanguageWithoutFileUsesEnglishTexts()
		{
			Application.systemLanguage = SystemLanguage.Russian;

			Assert.Equal("ru", Localization.language);
			Assert.Equal("Ok", Localization.GetText("OK"));
		}

		[Fact]
		public void TextLocalizationTranslatesTheEditorTextOnAwake()
		{
			EngineLoop.Reset();
			var label = new GameObject("Label").AddComponent<Text>();
			label.text = "OK";

			label.gameObject.AddComponent<TextLocalization>();
			EngineLoop.RunFrame();

			Assert.Equal("Ok", label.text);
			// Once the label has been translated, the component removes itself.
			Assert.Null(label.GetComponent<TextLocalization>());
		}
	}
}
