using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Message;
using Game.Core;
using Tests.Social;
using UnityEngine;
using Xunit;
using ApiPlayer = BattleMechs.Client.Api.V1.Players.Player;
using ClanPrice = BattleMechs.Client.Api.V1.Clans.Price;

namespace Tests.Clans
{
	/// <summary>
	/// A clan is founded through ClanService: the server founds it, the wallet pays its price and the
	/// player's new clan is loaded; a refused founding costs nothing.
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
		public void ClanIsCreatedWithANameAndACountry()
		{
			_hangar.CommandTypes[ClanResource.CreateClanRoute] = typeof(CreateClanCommand);
			_hangar.Answers[ClanResource.CreateClanRoute] = new BeanWithInt(0);
			_hangar.Answers["v1/clan/my-clan"] = new GetClanDetailsResponse
			{
				Clan = new ClanWithParticipants
				{
					Id = 5, Name = "Iron", Abbreviation = "IR", CountryFlag = "DE",
					Participants = new List<ClanParticipant> { new ClanParticipant { Player = new ApiPlayer { Id = Player.id }, RoleId = ClanRoleUtils.OwnerRoleId } }
				}
			};
			var service = new ClanService();
			bool created = false;

			service.CreateClan(new CreateClanCommand { ClanName = "Iron", ClanAbbreviation = "IR", CountryFlag = "DE" }, () => created = true, null);
			EngineLoop.RunUntil(() => created, 300);

			var command = (CreateClanCommand)_hangar.Sent[ClanResource.CreateClanRoute];
			Assert.Equal("Iron", command.ClanName);
			Assert.Equal("DE", command.CountryFlag);
			Assert.True(service.IsClanMember);
			Assert.Equal("DE", service.GetClanInfo.CountryFlag);
			Assert.Equal(ClanRole.Owner, service.GetClanInfo.MyRole);
			Assert.Equal(700, MenuContext.Wallet.Get(global::Price.CurrencyType.SOFT));
		}

		[Fact]
		public void RefusedCreationCostsNothing()
		{
			_hangar.Answers[ClanResource.CreateClanRoute] = new ErrorMessage(ResponseError.UNKNOWN);
			var service = new ClanService();
			bool refused = false;

			service.CreateClan(new CreateClanCommand { ClanName = "Iron" }, null, (status, code, message) => refused = true);
			EngineLoop.RunUntil(() => refused, 300);

			Assert.False(service.IsClanMember);
			Assert.Equal(1000, MenuContext.Wallet.Get(global::Price.CurrencyType.SOFT));
			Assert.Equal(0, _hangar.Count("v1/clan/my-clan"));
		}
	}
}
