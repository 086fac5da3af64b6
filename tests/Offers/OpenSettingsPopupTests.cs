/*
 * Opens the settings popup in a running menu under a faked OS string and reads its buttons from
 * the screen text. The real OS string is saved in a field initializer and restored in Dispose, so
 * later tests see it again.
 */
using System;
using GameUI;
using UnityEngine;
using Xunit;

namespace Tests.Offers
{
	/// <summary>
	/// The popup that asks the player to open the device's settings, in the menu started as
	/// example/ does: two choices from OS 8.0, one (OK) below it.
	/// </summary>
	[Collection("Network")]
	public class OpenSettingsPopupTests : IDisposable
	{
		private readonly MenuStart _start = new MenuStart();
		private readonly string _os = SystemInfo.operatingSystem;

		public void Dispose()
		{
			SystemInfo.operatingSystem = _os;
			_start.Dispose();
		}

		[Fact]
		public void TheSettingsPopupOffersSettingsOrLaterAndCloses()
		{
			// 8.1 is at or above 8.0, so the popup should offer both Settings and Later.
			SystemInfo.operatingSystem = "Android OS 8.1.0 / API-27";

			OpenSettingsPopup.Create();
			_start.WaitFor(() => _start.Host.Screen().Contains("OpenSettingsPopup"));
			var screen = _start.Host.Screen();
			// Later closes the popup; the wait below ends once it is gone from the screen.
			var report = _start.Host.RunStep("ButtonClick testPathKey=OpenSettingsPopup.Later");
			_start.WaitFor(() => !_start.Host.Screen().Contains("OpenSettingsPopup"));

			Assert.Contains("Later", screen);
			Assert.Contains("\"Settings\"", screen);
			Assert.EndsWith(": passed", report);
			Assert.DoesNotContain("OpenSettingsPopup", _start.Host.Screen());
		}

		[Fact]
		public void BelowOsEightOnlyTheOkChoiceIsLeft()
		{
			// 7.1 is below 8.0, leaving only the OK button.
			SystemInfo.operatingSystem = "Android OS 7.1.2 / API-25";

			OpenSettingsPopup.Create();
			_start.WaitFor(() => _start.Host.Screen().Contains("OpenSettingsPopup"));
			var screen = _start.Host.Screen();

			Assert.DoesNotContain("Later", screen);
			// OK's label is looked up through localization, so the assert follows the current
			// language.
			Assert.Contains("\"" + Game.Localization.Localization.GetText("OK", true) + "\"", screen);
		}
	}
}
