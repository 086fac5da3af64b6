using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Localization
{
	/// <summary>
	/// The game's texts by key, read from the Resources data file "Localization/{language}": one
	/// "key&lt;TAB&gt;text" a line, "\n" in a text standing for a line break. A language without a
	/// file uses the English one; a key with no text answers the key itself.
	/// </summary>
	public static class Localization
	{
		private const string DataFolder = "Localization/";
		private const string DefaultLanguage = "en";

		private static Dictionary<string, string> _texts;
		private static string _textsLanguage;

		/// <summary>
		/// The two-letter code of the device's language ("en", "ru", "ja" ...).
		/// </summary>
		public static string language
		{
			get { return LanguageCode(Application.systemLanguage); }
		}

		/// <summary>
		/// The text for the key; isDry (set for captions and buttons) gives it upper-cased.
		/// </summary>
		public static string GetText(string key, bool isDry = false)
		{
			if (string.IsNullOrEmpty(key))
			{
				return key;
			}

			string text;
			if (!Texts.TryGetValue(key, out text))
			{
				text = key;
			}

			return isDry ? text.ToUpper() : text;
		}

		public static string Localize(string key)
		{
			return GetText(key);
		}

		public static string GetFormattedText(string key, params object[] args)
		{
			return GetFormattedText(key, false, args);
		}

		/// <summary>
		/// The text for the key with the arguments put in its {0}, {1} ... places; a text that
		/// is no valid format for them is given as it is.
		/// </summary>
		public static string GetFormattedText(string key, bool toUpper, params object[] args)
		{
			var text = GetText(key, toUpper);
			if (string.IsNullOrEmpty(text) || args == null || args.Length == 0)
			{
				return text;
			}

			try
			{
				return string.Format(text, args);
			}
			catch (FormatException)
			{
				return text;
			}
		}

		public static string LocalizeFormat(string key, params object[] args)
		{
			return GetFormattedText(key, false, args);
		}

		private static Dictionary<string, string> Texts
		{
			get
			{
				// An empty table is read again, as its file may not have been there yet.
				var code = language;
				if (_texts == null || _texts.Count == 0 || _textsLanguage != code)
				{
					_texts = Load(code);
					if (_texts.Count == 0 && code != DefaultLanguage)
					{
						_texts = Load(DefaultLanguage);
					}

					_textsLanguage = code;
				}

				return _texts;
			}
		}

		private static Dictionary<string, string> Load(string code)
		{
			var texts = new Dictionary<string, string>();
			var asset = Resources.Load<TextAsset>(DataFolder + code);
			if (asset == null)
			{
				return texts;
			}

			foreach (var line in asset.text.Split('\n'))
			{
				var tab = line.IndexOf('\t');
				if (tab <= 0)
				{
					continue;
				}

				texts[line.Substring(0, tab)] = line.Substring(tab + 1).TrimEnd('\r').Replace("\\n", "\n");
			}

			return texts;
		}

		private static string LanguageCode(SystemLanguage systemLanguage)
		{
			switch (systemLanguage)
			{
				case SystemLanguage.Russian: return "ru";
				case SystemLanguage.Japanese: return "ja";
				case SystemLanguage.German: return "de";
				case SystemLanguage.French: return "fr";
				case SystemLanguage.Spanish: return "es";
				case SystemLanguage.Italian: return "it";
				case SystemLanguage.Portuguese: return "pt";
				case SystemLanguage.Korean: return "ko";
				case SystemLanguage.Chinese:
				case SystemLanguage.ChineseSimplified:
				case SystemLanguage.ChineseTraditional: return "zh";
				case SystemLanguage.Turkish: return "tr";
				case SystemLanguage.Polish: return "pl";
				case SystemLanguage.Ukrainian: return "uk";
				case SystemLanguage.Arabic: return "ar";
				default: return DefaultLanguage;
			}
		}
	}
}
