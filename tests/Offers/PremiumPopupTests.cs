using System;
using Game.Core;
using MVCS.Services.Premium;
using Xunit;

namespace Tests.Offers
{
	/// <summary>
	/// The premium popup as the menu's premium service opens it: its rewards from the server's
	/// premium percentage, its two store products, and a purchase the store stand-in leaves unpaid.
	/// </summary>
	[Collection("Network")]
	public class PremiumPopupTests : IDisposable
	{
		private readonly MenuStart _start = new MenuStart();

		public void Dispose()
		{
			_start.Dispose();
		}

		[Fact]
		public void ThePremiumPopupShowsItsRewardsAndItsPurchaseStaysUnpaid()
		{
			var premium = MenuContext.ZenjectContainer.Resolve<IPlayerPremiumService>();

			premium.StartPurchase("test", string.Empty);
			_start.WaitFor(() => _start.Host.Screen().Contains("ButtonForPopupGreen9.99"));
			var screen = _start.Host.Screen();
			var report = _start.Host.RunStep("ButtonClick testPathKey=PremiumPopup.Month");

			Assert.Contains("\"+190%\"", screen);
			Assert.Contains("\"4.99\"", screen);
			Assert.Contains("\"9.99\"", screen);
			Assert.EndsWith(": passed", report);
			Assert.False(premium.IsPremium);
		}
	}
}
