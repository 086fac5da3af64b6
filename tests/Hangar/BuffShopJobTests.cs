using System;
using Game.Core;
using GameUI;
using Tests.Offers;
using Xunit;

namespace Tests.Hangar
{
	/// <summary>
	/// The buff shop (the BuffShop screen, served by its mediator over MenuContext.BuffShopService)
	/// after the start as example/ does it against the game server stand-in (MenuStart): its Battle
	/// tab lists the server's battle buffs.
	/// </summary>
	[Collection("Network")]
	public class BuffShopJobTests : IDisposable
	{
		private readonly MenuStart _start = new MenuStart();

		public void Dispose()
		{
			_start.Dispose();
		}

		[Fact]
		public void TheBuffShopListsTheServersBuffs()
		{
			_start.WaitFor(() => MenuContext.BuffShopService.IsAvailable);
			UIScreen.Show(ScreensManager.Screens.BuffShop);
			// The tab answers once the screen's mediator serves it.
			_start.WaitFor(() => MenuStart.Press("BuffShop.Battle") && _start.Host.Screen().Contains("+50%"));

			var screen = _start.Host.Screen();
			Assert.Contains("\"+20%\"", screen);
			Assert.Contains("\"+50%\"", screen);
		}
	}
}
