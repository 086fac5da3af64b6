/*
 * Tests ClanController against API clan objects built by Participant and Clan, with the social
 * hangar started in the constructor. ApplyMyClan takes a clan, or null, plus the player's id. It
 * raises OnMyClanUpdated with whether the player is a member, and roles come from role id strings.
 * Begin makes the controller the static Instance and End clears it, so the first test reads
 * through Instance before End.
 */
using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Clans;
using ApiPlayer = BattleMechs.Client.Api.V1.Players.Player;
using Xunit;

namespace Tests.Social
{
	/// <summary>
	/// The clan controller takes the player's clan with its roster; the clan popups then ask it for
	/// roles (ClanMember.Role) and who may act on whom.
	/// </summary>
	[Collection("Network")]
	public class ClanControllerTests
	{
		public ClanControllerTests()
		{
			SocialHangar.Start();
		}

		private static ClanParticipant Participant(string id, string roleId)
		{
			return new ClanParticipant { Player = new ApiPlayer { Id = id, Name = "n" + id }, RoleId = roleId };
		}

		private static ClanWithParticipants Clan(params ClanParticipant[] participants)
		{
			// Id 7 lets a test check that a member links back to its clan's details.
			return new ClanWithParticipants { Id = 7, Name = "Iron", Participants = new List<ClanParticipant>(participants) };
		}

		[Fact]
		public void AppliedClanAnswersRolesOfMembers()
		{
			var controller = new ClanController();
			controller.Begin();
			var updates = new List<bool>();
			controller.OnMyClanUpdated += (isMember, redraw) => updates.Add(isMember);

			// Role ids clan.owner, clan.officer and clan.member map to Owner, Officer and Member;
			// the player "me" is the officer.
			controller.ApplyMyClan(Clan(Participant("boss", "clan.owner"), Participant("me", "clan.officer"), Participant("rookie", "clan.member")), "me");
			ClanMember rookie = ClanController.Instance.MyClanInstance.GetClanMemberById("rookie");
			ClanMember boss = ClanController.Instance.MyClanInstance.GetClanMemberById("boss");
			ClanRole myRole = controller.MyClanInstance.MyRole;
			controller.End();

			Assert.Equal(new List<bool> { true }, updates);
			Assert.Equal(ClanRole.Officer, myRole);
			Assert.Equal(ClanRole.Member, rookie.Role);
			Assert.Equal(7, rookie.Clan.Details.Id);
			// ClanMemberInfoPopup lets a player act only on lower roles: an officer may kick a
			// member, not the owner.
			Assert.True(myRole > rookie.Role);
			Assert.False(myRole > boss.Role);
			Assert.Equal("boss", controller.MyClanInstance.Owner.Id);
			// End has cleared the static instance set by Begin.
			Assert.Null(ClanController.Instance);
		}

		[Fact]
		public void NoClanMeansNoMembershipAndNoClanmates()
		{
			// No Begin here; ApplyMyClan alone marks the controller inited and raises the update.
			var controller = new ClanController();
			var updates = new List<bool>();
			controller.OnMyClanUpdated += (isMember, redraw) => updates.Add(isMember);

			controller.ApplyMyClan(null, "me");

			Assert.True(controller.IsInited);
			Assert.False(controller.IsClanMember);
			Assert.False(controller.HasMembersExceptMe());
			Assert.Equal(new List<bool> { false }, updates);
		}

		[Fact]
		public void PlayerAloneInClanHasNoClanmatesAndStrangersAreNoMembers()
		{
			var controller = new ClanController();

			// The player is the clan's only participant: a member and owner, but with no
			// clanmates.
			controller.ApplyMyClan(Clan(Participant("me", "clan.owner")), "me");

			Assert.True(controller.IsClanMember);
			Assert.False(controller.HasMembersExceptMe());
			Assert.False(controller.MyClanInstance.IsPlayerClanMember("stranger"));
			Assert.Null(controller.MyClanInstance.GetClanMemberById("stranger"));
			Assert.Equal(ClanRole.Owner, controller.MyClanInstance.MyRole);
		}

		[Fact]
		public void PlayerWithoutClanHasNoRole()
		{
			// A profile that carries no clan data.
			var outsider = new ClanPlayerProfileWrapper(new PlayerProfile { Player = new ApiPlayer { Id = "x" } });

			// The clan popups read the default role as "not in a clan".
			Assert.Equal(default(ClanRole), outsider.Role);
		}
	}
}
