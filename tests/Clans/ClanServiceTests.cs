/*
 * Checks that a clan founding the server refuses leaves the player outside any clan, leaves the
 * wallet's soft currency alone and never asks for the player's clan. The constructor first serves
 * the clan settings through the route stub and waits for them, then funds the wallet. Dispose ends
 * the controller and clears the wallet, so the next test in the Network collection starts from
 * nothing.
 */
using BattleMechs.Client;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Message;
using Game.Core;
using Tests.Social;
using UnityEngine;
using Xunit;
using ClanPrice = BattleMechs.Client.Api.V1.Clans.Price;

namespace Tests.Clans
{
	/// <summary>
	/// A founding the server refuses (ClanService.CreateClan) costs nothing and loads no clan.
	/// </summary>
	[Collection("Network")]
	public class ClanServiceTests : System.IDisposable
	{
		private readonly HangarRoutes _hangar = new HangarRoutes();
		private readonly ClanController _controller = new ClanController();

		public ClanServiceTests()
		{
			_hangar.Answers[Routing.Clans.Settings] = new GetClanSettingsResponse { CreateClanPrice = new ClanPrice { Soft = 300 }, ChangeCountryPrice = new ClanPrice() };
			_controller.Begin();
			_controller.FetchSettings();
			// Waits until the client is connected and the settings carry a creation price, so the
			// founding below does not start before the settings arrive.
			EngineLoop.RunUntil(() => ApplicationContext.HangarClient.Connected && ClanController.ClanSettings != null && ClanController.ClanSettings.CreateClanPrice != null, 300);
			MenuContext.Wallet = new Wallet();
			MenuContext.Wallet.Deposit(new CurrencyCount(global::Price.CurrencyType.SOFT, 1000));
		}

		public void Dispose()
		{
			_controller.End();
			MenuContext.Wallet = null;
			_hangar.Dispose();
		}

		[Fact]
		public void RefusedCreationCostsNothing()
		{
			_hangar.Answers[ClanResource.CreateClanRoute] = new ErrorMessage(ResponseError.UNKNOWN);
			var service = new ClanService();
			bool refused = false;

			// There is no success callback; the error callback only raises the flag that the loop
			// below waits on.
			service.CreateClan(new CreateClanCommand { ClanName = "Iron" }, null, (status, code, message) => refused = true);
			EngineLoop.RunUntil(() => refused, 300);

			Assert.False(service.IsClanMember);
			// 1000 is the full deposit, so none of the 300 founding price was taken.
			Assert.Equal(1000, MenuContext.Wallet.Get(global::Price.CurrencyType.SOFT));
			// No request to the my-clan path shows that the refusal loaded no clan.
			Assert.Equal(0, _hangar.Count("v1/clan/my-clan"));
		}
	}
}
