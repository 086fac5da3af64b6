/*
 * Each test starts the game from its menu through MenuStart, with the server's matching estimate
 * cut to 500 ms; Dispose tears the start down and restores the estimate. Tests drive the UI with
 * RunStep on test path keys, each required to end in "passed", and poll with WaitFor or Until. The
 * usual order is: Hangar.Battle, then the matchmaker Joined, then an InProgress match or an active
 * player actor, then buttons or input axes. The Network collection keeps these tests from running
 * in parallel with the others that share the server.
 */
using System;
using System.Linq;
using Game.Match;
using GameUI;
using Tests.Offers;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests.Battle
{
	/// <summary>
	/// The hangar's battle button, from the start as example/ runs it: the search queues the player
	/// on the server stand-in, whose room (pushed once the estimate passes, shortened here) loads its
	/// map and the match (against bots) with the player's mech and the bots; a search cancelled from its popup, and a match left through the pause menu,
	/// bring the hangar back, where Play searches anew.
	/// </summary>
	[Collection("Network")]
	public class BattleFromTheStartTests : IDisposable
	{
		/// <summary>
		/// The estimate is static and shared by every test, so its value is captured at
		/// construction and written back in Dispose.
		/// </summary>
		private readonly long _estimate = GameServer.Server.MatchingEstimateMillis;
		private readonly MenuStart _start;

		public BattleFromTheStartTests()
		{
			// 500 ms keeps the wait before the room is pushed short.
			// ACancelledSearchGoesBackToTheHangar sleeps this long plus 200 ms.
			GameServer.Server.MatchingEstimateMillis = 500;
			// The match goes on with the bots destroyed (MatchEndTests ends one so).
			_start = new MenuStart(host => host.Server.Garage.customParamsMessage.BotTeamDestructionTimeout = 600);
		}

		public void Dispose()
		{
			_start.Dispose();
			GameServer.Server.MatchingEstimateMillis = _estimate;
		}

		[Fact]
		public void TheBattleButtonSearchesLoadsTheMapAndStartsTheMatch()
		{
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Battle"));
			_start.WaitFor(() => MatchMakingController.Matchmaker.State == MatchmakerState.Joined);
			// Right after joining, the matchmaker reports the full estimate, 500 ms, as its time
			// until matching finishes.
			Assert.Equal(GameServer.Server.MatchingEstimateMillis, MatchMakingController.Matchmaker.MillisTillEstimatedMatchingFinish);

			_start.WaitFor(() => Match.instance != null && Match.instance.matchState == MatchState.InProgress);

			Assert.Equal("Springfield", SceneManager.GetActiveScene().name);
			var match = Assert.IsType<KOHBotMatch>(Match.instance);
			Assert.StartsWith("room-", PhotonNetwork.room.name);
			// Inside the match the matchmaker stays GoingToMatch rather than returning to Idle.
			Assert.Equal(MatchmakerState.GoingToMatch, MatchMakingController.Matchmaker.State);
			// The player's mech (the preset's first, mech-1) on its team, the bots on the other.
			var mech = Assert.IsType<Mech>(Game.Actor.PlayerActor.instance);
			Assert.Equal("mech-1", mech.inventoryId);
			Assert.Equal("Rhino", mech.id);
			Assert.Same(match.team, mech.Team);
			Assert.Equal(2, match.bots.Count);
			// match.team is the player's team and its next is the opposing one, where both bots
			// must sit.
			Assert.All(match.bots, bot => Assert.Same(match.team.next, bot.Team));
			Assert.All(match.bots, bot => Assert.NotNull(bot.GetComponent<BotMechController>()));
			// The bots are checked for the Active state only after a second of host time has
			// passed.
			_start.Host.Wait(1f);
			Assert.All(match.bots, bot => Assert.Equal(Game.Actor.ActorState.Active, bot.actorState));
		}

		[Fact]
		public void TheAbilityButtonUsesTheMechsAbilityWhichThenWaitsForItsCooldown()
		{
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Battle"));
			_start.WaitFor(() => Game.Actor.PlayerActor.instance != null && Game.Actor.PlayerActor.instance.actorState == Game.Actor.ActorState.Active);
			var ability = ((Mech)Game.Actor.PlayerActor.instance).GetComponentInChildren<Game.Abilities.NetworkAbilityCustomizable>();
			// The ability cycles through Ready, Action, Cooldown and back to Ready. It starts
			// Ready once the player's mech is active.
			Assert.Equal("Ready", ability.CurrentState.Id);

			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=Battle.Ability"));
			// The state is Action immediately after the press, with no frame run in between.
			Assert.Equal("Action", ability.CurrentState.Id);
			_start.WaitFor(() => ability.CurrentState.Id == "Cooldown");
			// A press during Cooldown must leave the state unchanged, and it stays Cooldown after
			// another second.
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=Battle.Ability"));
			Assert.Equal("Cooldown", ability.CurrentState.Id);
			_start.Host.Wait(1f);
			Assert.Equal("Cooldown", ability.CurrentState.Id);
			_start.WaitFor(() => ability.CurrentState.Id == "Ready");
			Assert.Equal("Ready", ability.CurrentState.Id);
		}

		[Fact]
		public void TheAbilityFiresTheMechsRocketsAtBotsWhoseHealthAndHealthBarsFallUntilTheyDieForKills()
		{
			// The player's choice: health bars on (the tests' app, begun once, may hold another test's).
			Game.Core.ApplicationContext.GameSettingsManager.ActorMarkerHealthBarSettings =
				new Game.Core.ActorMarkerHealthBarSettings(Game.Core.ActorMarkerHealthBarSettings.ShowSettings.On);
			// Health bars must be on for the marker's bar checks below.
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Battle"));
			_start.WaitFor(() => Game.Actor.PlayerActor.instance != null && Game.Actor.PlayerActor.instance.actorState == Game.Actor.ActorState.Active);
			var match = (KOHBotMatch)Match.instance;
			var mech = (Mech)Game.Actor.PlayerActor.instance;
			// The target is read only after the mech's target controller has locked one.
			_start.WaitFor(() => Game.Common.Iface.FindIface<Game.Weapon.ITargetController>(mech).Target != null);
			var target = (Mech)Game.Common.Iface.FindIface<Game.Weapon.ITargetController>(mech).Target;
			var health = Game.Common.Iface.FindIface<Game.Damage.IDamageController>(target);
			Game.Damage.DamageInfo killing = null;
			// The handler keeps the DamageInfo of the destruction, so the killer can be checked
			// after the wait.
			health.DestructedEvent += (controller, info) => killing = info;
			var full = health.hp;
			var marker = System.Array.Find(UnityEngine.Object.FindObjectOfType<Game.UI.ActorMarkers.ActorMarkerManager>().ActorMarkers, m => m.Actor == target);
			// The bar is the first Image under the target's marker, inactive ones included.
			var bar = marker.GetComponentInChildren<UnityEngine.UI.Image>(true);
			Assert.Equal(1f, bar.fillAmount);

			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=Battle.Ability"));
			_start.WaitFor(() => health.hp < full);
			Assert.True(health.hp < full);
			// The bar's fill matches the hp fraction to three decimals; for example, 60 of 100 hp
			// gives 0.600.
			Assert.Equal(health.hp / full, bar.fillAmount, 3);
			_start.WaitFor(() => killing != null);
			// Once the bot dies, its bar is hidden and its marker no longer refers to it.
			Assert.False(bar.gameObject.activeInHierarchy);
			Assert.Null(marker.Actor);

			Assert.Equal(Game.Actor.ActorState.Destructed, target.actorState);
			// The causer is the weapon that fired, and that weapon's actor is the player's mech.
			Assert.Same(mech, ((Game.Weapon.Weapon)killing.causer).actor);
			Assert.Null(target.Team);
			// After the first use, one bot remains Active. A single ability use killed only the
			// locked target.
			Assert.Contains(match.bots, bot => bot.actorState == Game.Actor.ActorState.Active);

			// The other bot, once the ability is ready again: two kills in the window make a double kill.
			short streak = 0;
			// streak takes the multi-kill size when the killer is the player's mech and -1
			// otherwise. A multi-kill credited to anyone else therefore fails the Equal(2) below.
			Game.Core.MatchContext.MultiKillService.OnMultiKillHappened += (killer, size, tokens) => streak = killer == mech ? size : (short)-1;
			var ability = mech.GetComponentInChildren<Game.Abilities.NetworkAbilityCustomizable>();
			// The second use must wait for the cooldown to end and the ability to be Ready again.
			_start.WaitFor(() => ability.CurrentState.Id == "Ready");
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=Battle.Ability"));
			_start.WaitFor(() => streak != 0);
			Assert.All(match.bots, bot => Assert.Equal(Game.Actor.ActorState.Destructed, bot.actorState));
			Assert.Equal(2, streak);
		}

		[Fact]
		public void TheStickWalksThePlayersMechAndLettingGoStopsIt()
		{
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Battle"));
			_start.WaitFor(() => Game.Actor.PlayerActor.instance != null && Game.Actor.PlayerActor.instance.actorState == Game.Actor.ActorState.Active);
			var mech = (Mech)Game.Actor.PlayerActor.instance;
			var start = mech.transform.position;

			// The "axis Vertical 1" line: forward, as the main camera looks.
			_start.Host.SetAxis("Vertical", 1f);
			_start.Host.Wait(1f);
			// With the stick fully forward for a second, the mech covers between 4 and 6.5 units
			// along z, and x stays put to three decimals.
			Assert.InRange(mech.transform.position.z - start.z, 4f, 6.5f);
			Assert.Equal(start.x, mech.transform.position.x, 3);

			_start.Host.SetAxis("Vertical", 0f);
			// One frame after release, the position is recorded. It must not change over the next
			// half second, so the mech stops without drift.
			_start.Host.RunFrame();
			var stopped = mech.transform.position;
			_start.Host.Wait(0.5f);
			Assert.Equal(stopped, mech.transform.position);
		}

		[Fact]
		public void FireHeldShootsTheLockedBotWhoseHealthFallsUntilItDiesForAKill()
		{
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Battle"));
			_start.WaitFor(() => Game.Actor.PlayerActor.instance != null && Game.Actor.PlayerActor.instance.actorState == Game.Actor.ActorState.Active);
			var mech = (Mech)Game.Actor.PlayerActor.instance;
			var targets = Game.Common.Iface.FindIface<Game.Weapon.ITargetController>(mech);
			_start.WaitFor(() => targets.Target != null);
			var target = (Mech)targets.Target;
			var health = Game.Common.Iface.FindIface<Game.Damage.IDamageController>(target);
			Game.Damage.DamageInfo killing = null;
			health.DestructedEvent += (controller, info) => killing = info;
			var full = health.hp;

			// The "axis FireAll 1" line: the fire trigger held.
			_start.Host.SetAxis("FireAll", 1f);
			_start.WaitFor(() => health.hp < full);
			Assert.True(health.hp < full);
			_start.Until(() => killing != null);
			Assert.Equal(Game.Actor.ActorState.Destructed, target.actorState);
			Assert.Same(mech, ((Game.Weapon.Weapon)killing.causer).actor);
			// The ability is still Ready, so the kill came from weapon fire alone.
			Assert.Equal("Ready", mech.GetComponentInChildren<Game.Abilities.NetworkAbilityCustomizable>().CurrentState.Id);
		}

		/// <summary>
		/// A gun bought into the mech's slot 0 is its weapon in the match (ParticleGun): fire held
		/// shoots the locked bot until it dies for the player's kill.
		/// </summary>
		[Fact]
		public void FireHeldShootsTheLockedBotWithABoughtGun()
		{
			// The purchase of a Gun into mech-1's slot 0 is awaited in the garage before the
			// battle starts, so the match builds the mech with it.
			Game.Core.MenuContext.Equipments.BuyItem("mech-1", 0, new EquipmentFullInfo("Gun", 1, 1), "weapon_equip_screen", null, null);
			_start.Until(() => global::Player.garage.GetMechInfoById("mech-1").GetEquipmentInSlot(0) != null);
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Battle"));
			_start.WaitFor(() => Game.Actor.PlayerActor.instance != null && Game.Actor.PlayerActor.instance.actorState == Game.Actor.ActorState.Active);
			var mech = (Mech)Game.Actor.PlayerActor.instance;
			// The mech holds exactly one ShootingWeapon, and it must be a ParticleGun.
			var gun = Assert.IsType<Game.Weapon.ParticleGun>(Assert.Single(mech.GetComponentsInChildren<Game.Weapon.ShootingWeapon>()));
			var targets = Game.Common.Iface.FindIface<Game.Weapon.ITargetController>(mech);
			_start.WaitFor(() => targets.Target != null);
			var health = Game.Common.Iface.FindIface<Game.Damage.IDamageController>(targets.Target);
			Game.Damage.DamageInfo killing = null;
			health.DestructedEvent += (controller, info) => killing = info;

			_start.Host.SetAxis("FireAll", 1f);
			_start.Until(() => killing != null);
			// The kill is credited to that gun itself as causer.
			Assert.Same(gun, killing.causer);
		}

		[Fact]
		public void HoldingTheCaptureZoneRaisesTheTeamsPoints()
		{
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Battle"));
			_start.WaitFor(() => Game.Actor.PlayerActor.instance != null && Game.Actor.PlayerActor.instance.actorState == Game.Actor.ActorState.Active);
			var match = (KOHBotMatch)Match.instance;
			var mech = (Mech)Game.Actor.PlayerActor.instance;
			var zone = Assert.Single(match.kohGame.captureZoneControllers);
			// The player spawns outside the zone, so entering it is a change the test can wait
			// for.
			Assert.False(zone.IsActorInZone(mech));

			// The map's zone lies ahead of the player's spawn point: walk in, then stand there firing
			// at the bots, who come at the player and contest the zone while in it.
			_start.Host.SetAxis("Vertical", 1f);
			_start.Until(() => zone.IsActorInZone(mech));
			_start.Host.SetAxis("Vertical", 0f);
			_start.Host.SetAxis("FireAll", 1f);
			// On arrival the team's score is still 0, so the later rise comes from holding the
			// zone.
			Assert.Equal(0, match.kohGame.GetScore(match.team.index));

			_start.Until(() => match.kohGame.GetScore(match.team.index) > 0);
			Assert.True(zone.IsActorInZone(mech));
			Assert.True(zone.IsCaptured);
			Assert.Equal(match.team.index, zone.GetTeamOwnerId());
			// The opposing team scores nothing while the player holds the zone.
			Assert.Equal(0, match.kohGame.GetScore(match.team.next.index));
		}

		[Fact]
		public void TheHudsMarkersFollowTheWalkingBotsOnTheScreen()
		{
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Battle"));
			// Markers are looked up only after both bots exist.
			_start.WaitFor(() => Match.instance != null && ((KOHBotMatch)Match.instance).bots.Count == 2);
			var match = (KOHBotMatch)Match.instance;
			var markers = UnityEngine.Object.FindObjectOfType<Game.UI.ActorMarkers.ActorMarkerManager>().ActorMarkers;
			// markerOf finds the marker whose Actor is the bot, or null when no marker holds it.
			Func<Mech, Game.UI.ActorMarkers.ActorMarker> markerOf = bot => Array.Find(markers, m => m.Actor == (Game.Actor.IActor)bot);
			// Every bot's marker must exist and be visible before the starting positions are
			// recorded.
			_start.WaitFor(() => match.bots.All(bot => markerOf(bot) != null && markerOf(bot).Visible));
			var bot0 = match.bots[0];
			var walkedFrom = bot0.transform.position;
			var shownAt = markerOf(bot0).transform.localPosition;
			Assert.Equal(Game.UI.ActorMarkers.ScreenState.OnScreen, markerOf(bot0).ScreenState);

			// The camera looks along the map from behind the player's side: a bot right of it shows right of the middle.
			_start.Until(() => (bot0.transform.position - walkedFrom).magnitude > 2f);
			Assert.NotEqual(shownAt, markerOf(bot0).transform.localPosition);
			// Bots within 0.5 of x = 0 are left out of the side check, where their sign is not a
			// firm test.
			Assert.All(match.bots.Where(bot => Math.Abs(bot.transform.position.x) > 0.5f), bot =>
				Assert.Equal(Math.Sign(bot.transform.position.x), Math.Sign(markerOf(bot).transform.localPosition.x)));
		}

		[Fact]
		public void TheDebugPanelShowsTheBattlesNetworkStatistics()
		{
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Battle"));
			_start.WaitFor(() => Match.instance != null && Match.instance.matchState == MatchState.InProgress);

			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=Battle.Debug"));
			var packets = GameObject.Find("DebugHud/NetStatisticPopup/OutgoingPacketsCount").GetComponent<UnityEngine.UI.Text>();
			// The wait ends once the statistic text has left its zero value.
			_start.WaitFor(() => packets.text != "outgoing packets: 0");
			var sent = PhotonNetwork.networkingPeer.TrafficStatsOutgoing.TotalPacketCount;
			Assert.StartsWith("outgoing packets: ", packets.text);
			// The shown count lies between 1 and the peer's total outgoing packets, which is read
			// after the wait.
			Assert.InRange(int.Parse(packets.text.Substring("outgoing packets: ".Length)), 1, sent);
		}

		[Fact]
		public void ACancelledSearchGoesBackToTheHangar()
		{
			// The hangar's ScreensManager is taken before the click, while the menu scene is
			// loaded.
			var screens = UnityEngine.Object.FindObjectOfType<ScreensManager>();
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Battle"));
			_start.WaitFor(() => MatchMakingController.Matchmaker.State == MatchmakerState.Joined);

			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=MatchmakingPopup.Cancel"));
			// The wait covers both the screen transition and the server dropping the queue entry.
			_start.WaitFor(() => !screens.InTransition && _start.Host.Server.QueuedFor == null);
			Assert.Equal(ScreensManager.Screens.Garage, screens.currentScreen.ScreenType);
			Assert.Equal(MatchmakerState.Idle, MatchMakingController.Matchmaker.State);
			Assert.Null(_start.Host.Server.QueuedFor);
			// Real time passes beyond the 500 ms estimate plus 200 ms, then one frame runs. A room
			// still pushed for the cancelled search would have loaded the Springfield map.
			System.Threading.Thread.Sleep((int)GameServer.Server.MatchingEstimateMillis + 200);
			_start.Host.RunFrame();
			Assert.NotEqual("Springfield", SceneManager.GetActiveScene().name);
			Assert.Equal(MatchmakerState.Idle, MatchMakingController.Matchmaker.State);

			// Play after the cancel queues the player on the server again.
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Battle"));
			_start.WaitFor(() => MatchMakingController.Matchmaker.State == MatchmakerState.Joined);
			Assert.NotNull(_start.Host.Server.QueuedFor);
		}

		[Fact]
		public void ThePauseMenuLeavesTheMatchAndPlaySearchesAgain()
		{
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Battle"));
			_start.WaitFor(() => Match.instance != null && Match.instance.matchState == MatchState.InProgress);
			Assert.Equal("Springfield", SceneManager.GetActiveScene().name);

			// Menu opens the pause menu, and Leave takes the player out of the match.
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=PauseMenu.Menu"));
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=PauseMenu.Leave"));
			ScreensManager screens = null;
			// The ScreensManager is found anew because the Menu scene is loaded again. The
			// assignment inside the lambda keeps it for the asserts below.
			_start.WaitFor(() => (screens = UnityEngine.Object.FindObjectOfType<ScreensManager>()) != null && screens.currentScreen != null && !screens.InTransition);
			Assert.Equal("Menu", SceneManager.GetActiveScene().name);
			Assert.Equal(ScreensManager.Screens.Garage, screens.currentScreen.ScreenType);
			Assert.Equal(MatchmakerState.Idle, MatchMakingController.Matchmaker.State);

			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Battle"));
			_start.WaitFor(() => MatchMakingController.Matchmaker.State == MatchmakerState.Joined);
			Assert.NotNull(_start.Host.Server.QueuedFor);
		}
	}
}
