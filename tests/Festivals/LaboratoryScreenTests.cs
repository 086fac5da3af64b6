using System.Diagnostics;
using System.Threading;
using Game.Core;
using Tests.Offers;
using Xunit;

namespace Tests.Festivals
{
	/// <summary>
	/// The laboratory screen (LaboratoryResearchUIScreenPart and its research elements) on the shipped
	/// views, after the start as example/ does it against the game server stand-in (MenuStart), opened
	/// by the plus of the top line's research points (WPSubPanel).
	/// </summary>
	[Collection("Network")]
	public class LaboratoryScreenTests : System.IDisposable
	{
		private MenuStart _start = new MenuStart();

		public LaboratoryScreenTests()
		{
			_start.Host.Server.LabResearchMillis = 500;
		}

		public void Dispose()
		{
			_start.Dispose();
		}

		/// <summary>
		/// Runs frames, with the real time the server's clock needs, until the screen shows the text
		/// (or, with false, no longer shows it).
		/// </summary>
		private string ScreenWith(string text, bool with = true)
		{
			var watch = Stopwatch.StartNew();
			string screen;
			while ((screen = _start.Host.Screen()).Contains(text) != with && watch.ElapsedMilliseconds < 10000)
			{
				_start.Host.RunFrame();
				Thread.Sleep(5);
			}
			return screen;
		}

		[Fact]
		public void AResearchStartsForItsSoftPriceAndEndsWithItsResearchPoints()
		{
			var points = MenuContext.Wallet.Get(Price.CurrencyType.WP);
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=TopPanel.ResearchPlus"));
			Assert.Contains("Available [button]", ScreenWith("Available [button]"));

			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Laboratory.Start"));
			Assert.Contains("InProgress [button]", ScreenWith("InProgress [button]"));
			Assert.Equal(25000 - 1000, MenuContext.Wallet.Get(Price.CurrencyType.SOFT));

			// The research's time passes: the slot asks the server again and shows it done.
			Assert.Contains("Ready [button]", ScreenWith("Ready [button]"));
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Laboratory.Collect"));
			var screen = ScreenWith("Ready [button]", false);

			Assert.DoesNotContain("Ready [button]", screen);
			Assert.Equal(points + 30, MenuContext.Wallet.Get(Price.CurrencyType.WP));
		}

		[Fact]
		public void TheResearchPointsPanelShowsItsPlusOnceALevelUpOpensTheLaboratory()
		{
			_start.Dispose();
			_start = new MenuStart(host => host.Server.LaboratoryAvailableSince = 6);
			Assert.DoesNotContain("ResearchPoints", _start.Host.Screen());

			_start.Host.Server.Player.level = 6;
			Player.LoadLightInfo();
			_start.Until(() => _start.Host.Screen().Contains("Plus [button]"));
		}
	}
}
