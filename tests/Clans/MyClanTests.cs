/*
 * Checks that when the server refuses a kick or a property change, the player's own clan keeps its
 * participants and country flag, and the wallet keeps its hard currency. Setup serves settings
 * that price a name change in soft and a country change in hard, and waits for them. It then
 * applies a clan owned by "me" with two members and deposits 80 hard. Every test takes the clan
 * through the Clan property. The refusals come from error answers placed on the stub's routes
 * before each call.
 */
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Api;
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
	/// The player's own clan (MyClan, as ClanController keeps it): a refused change keeps the clan
	/// and the money.
	/// </summary>
	[Collection("Network")]
	public class MyClanTests : System.IDisposable
	{
		private readonly HangarRoutes _hangar = new HangarRoutes();
		private readonly ClanController _controller = new ClanController();

		public MyClanTests()
		{
			_hangar.Answers[Routing.Clans.Settings] = new GetClanSettingsResponse
			{
				ChangeNamePrice = new ClanPrice { Soft = 1000 },
				ChangeCountryPrice = new ClanPrice { Hard = 50 }
			};
			_controller.FetchSettings();
			// The wait asks for ChangeCountryPrice because a country change is the priced change
			// tested below.
			EngineLoop.RunUntil(() => ApplicationContext.HangarClient.Connected && ClanController.ClanSettings != null && ClanController.ClanSettings.ChangeCountryPrice != null, 300);
			// One owner and two members, so ParticipantsCount starts at 3 and "bob" starts as a
			// member.
			_controller.ApplyMyClan(new ClanWithParticipants
			{
				Id = 12,
				Name = "Iron",
				Abbreviation = "IR",
				CountryFlag = "FR",
				Participants = new List<ClanParticipant> { Member("me", ClanRoleUtils.OwnerRoleId), Member("ann", ClanRoleUtils.MemberRoleId), Member("bob", ClanRoleUtils.MemberRoleId) }
			}, "me");
			MenuContext.Wallet = new Wallet();
			MenuContext.Wallet.Deposit(new CurrencyCount(global::Price.CurrencyType.HARD, 80));
		}

		public void Dispose()
		{
			MenuContext.Wallet = null;
			_hangar.Dispose();
		}

		/// <summary>
		/// Builds a participant whose player id and name are both the given id.
		/// </summary>
		private static ClanParticipant Member(string id, string role)
		{
			return new ClanParticipant { Player = new ApiPlayer { Id = id, Name = id }, RoleId = role };
		}

		private MyClan Clan
		{
			// Reads the controller's instance on every access instead of keeping one.
			get { return _controller.MyClanInstance; }
		}

		[Fact]
		public void RefusedKickKeepsTheMember()
		{
			_hangar.Answers[ClanResource.RemoveParticipantRoute] = new ErrorMessage(ResponseError.UNKNOWN);
			bool refused = false;

			Clan.KickFromClan("bob", (status, code, message) => refused = true);
			EngineLoop.RunUntil(() => refused, 300);

			Assert.True(Clan.IsPlayerClanMember("bob"));
			// Still 3, the count applied in the constructor.
			Assert.Equal(3, Clan.ParticipantsCount);
		}

		[Fact]
		public void RefusedChangeKeepsTheCountryAndTheMoney()
		{
			_hangar.Answers[Routing.Clans.ChangeProperties] = new ErrorMessage(ResponseError.UNKNOWN);
			bool refused = false;

			Clan.ChangeClanProperties(new ChangeClanPropertiesCommand { CountryFlag = "DE" }, null, (status, code, message) => refused = true, true);
			EngineLoop.RunUntil(() => refused, 300);

			Assert.Equal("FR", Clan.CountryFlag);
			// 80 is untouched, although the wallet could have paid the 50 hard that a country
			// change costs.
			Assert.Equal(80, MenuContext.Wallet.Get(global::Price.CurrencyType.HARD));
		}
	}
}
