/*
 * The constructor writes a one-mech player into the private static Player._data, loads Battle,
 * restarts MatchContext and adds a TutorialKOHMatch with no capture zones, running a frame so its
 * startup runs; Dispose clears the player data, PlayerActor.instance and the context. Part and Set
 * build child UI objects and write private fields by reflection, and PauseMenu uses them to
 * assemble a GameplayUIPauseMenu while its root is inactive. Each test then drives buttons, views
 * or pause messages and checks the match's state and leave reason, the active scene, or the
 * player's actor.
 */
using System.Reflection;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Game.Actor;
using Game.Core;
using Game.Damage;
using Game.Match;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests.Battle
{
	/// <summary>
	/// Leaving a battle: the busy message's OK aborts the running match and loads the Menu (the
	/// pause menu's leave runs from the start in BattleFromTheStartTests); the pause menu offers another mech while the preset has one left,
	/// else watching; a pause longer than allowed takes the player's actor out of the match.
	/// </summary>
	public class LeaveMatchTests : System.IDisposable
	{
		private readonly TutorialKOHMatch _match;

		public LeaveMatchTests()
		{
			EngineLoop.Reset();
			SceneManager.SceneNames.Clear();
			SceneManager.SceneNames.AddRange(new[] { "Initialization", "Menu", "Battle" });
			SceneManager.ScenePopulator = name => { };
			// The player fights with one mech in the first hangar slot.
			var player = new FullPlayer { mechs = new Collection<MechMessage> { new MechMessage { hangarSlot = 0 } } };
			// _data is a private static field, so reflection sets it; Dispose sets it back to
			// null.
			typeof(Player).GetField("_data", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, player);
			var app = Tests.Core.GameApp.Running();
			SceneManager.LoadScene("Battle");
			EngineLoop.RunFrame();
			app.EndContext("MatchContext");
			app.BeginContext("MatchContext");
			_match = new GameObject("match").AddComponent<TutorialKOHMatch>();
			// An empty zone array lets the tutorial match run without any capture zones.
			_match.captureZones = new CaptureZone[0];
			EngineLoop.RunFrame();
		}

		public void Dispose()
		{
			typeof(Player).GetField("_data", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			PlayerActor.instance = null;
			App.Instance.EndContext("MatchContext");
			SceneManager.ScenePopulator = null;
			SceneManager.SceneNames.Clear();
		}

		[Fact]
		public void TheBusyMessagesOkAbortsTheMatchAndGoesToTheMenu()
		{
			MatchState finished = MatchState.NotStarted;
			// Only the latest finished state is kept; it stays NotStarted if the event never
			// fires.
			_match.MatchFinishedEvent += (state, previous) => finished = state;
			var busy = new GameObject("BusyMessage").AddComponent<BusyMessageView>();
			// The busy message starts hidden and appears only on Show.
			Assert.False(busy.gameObject.activeSelf);

			busy.Show();
			// Show makes the busy message the front view of the battle navigator.
			Assert.Same(busy, MatchContext.BattleViewsNavigator.FrontView);
			busy.OnOkButtonClick();
			// One frame lets the abort finish and the Menu scene load.
			EngineLoop.RunFrame();

			Assert.Equal(MatchState.Abort, finished);
			Assert.Equal(LeaveMatchReason.leave_gameplayui, _match.LeaveReason);
			Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void APauseLongerThanAllowedDestroysThePlayersActor()
		{
			var mech = new GameObject("mech");
			PlayerActor.instance = mech.AddComponent<Actor>();
			var downtime = new GameObject("downtime").AddComponent<NetActorDowntimeController>();
			// The private max pause is lowered to 1 second, so a 60-frame pause (2 s at 30 frames
			// a second) is too long while a 10-frame pause is not.
			typeof(NetActorDowntimeController).GetField("_maxPauseDuration", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(downtime, 1f);

			downtime.SendMessage("OnApplicationPause", true);
			EngineLoop.RunFrames(10);
			downtime.SendMessage("OnApplicationPause", false);
			EngineLoop.RunFrames(2);
			// A 10-frame pause is under the limit, so resuming keeps the player's actor.
			Assert.NotNull(PlayerActor.instance);

			downtime.SendMessage("OnApplicationPause", true);
			EngineLoop.RunFrames(60);
			downtime.SendMessage("OnApplicationPause", false);
			EngineLoop.RunFrames(2);

			Assert.Null(PlayerActor.instance);
			// Unity's overloaded equality makes a destroyed GameObject compare equal to null.
			Assert.True(mech == null);
		}

		private static T Part<T>(GameObject parent, string name) where T : Component
		{
			// Creates a GameObject with the given name, parents it under parent and returns its
			// new T component.
			var part = new GameObject(name);
			part.transform.SetParent(parent.transform);
			return part.AddComponent<T>();
		}

		private static void Set(object target, string field, object value)
		{
			// The field is looked up on the target's runtime type; if no such private field
			// exists, GetField returns null and SetValue throws, failing the test.
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		/// <summary>
		/// The battle HUD's pause menu as the map scene holds it.
		/// </summary>
		private static GameplayUIPauseMenu PauseMenu(out Button menu, out Button up, out Button down, out Text upText, out SpectatorUI spectator)
		{
			var root = new GameObject("PauseMenu");
			// The root stays inactive until every private reference is set, then is activated and
			// given a frame so the menu's startup runs with all its fields in place.
			root.SetActive(false);
			var pause = root.AddComponent<GameplayUIPauseMenu>();
			Set(pause, "_parentMenu", new GameObject("Menu"));
			Set(pause, "_menuButton", menu = Part<Button>(root, "MenuButton"));
			Set(pause, "_menuText", Part<Text>(root, "MenuText"));
			Set(pause, "_closeButton", new[] { Part<Button>(root, "Close") });
			Set(pause, "_mainText", Part<Text>(root, "MainText"));
			Set(pause, "_upButton", up = Part<Button>(root, "Up"));
			Set(pause, "_downButton", down = Part<Button>(root, "Down"));
			Set(pause, "_upText", upText = Part<Text>(root, "UpText"));
			Set(pause, "_downText", Part<Text>(root, "DownText"));
			Set(pause, "_imageUp", Part<Image>(root, "UpImage").gameObject);
			Set(pause, "_infoText", Part<Text>(root, "InfoText"));
			Set(pause, "_spawnView", new GameObject("SpawnView"));
			Set(pause, "_spectator", spectator = Part<SpectatorUI>(root, "Spectator"));
			root.SetActive(true);
			EngineLoop.RunFrame();
			return pause;
		}

		[Fact]
		public void WithItsOnlyMechDestroyedThePlayerIsOfferedToWatch()
		{
			var mech = new GameObject("mech");
			var damage = mech.AddComponent<DamageController>();
			// 10 max HP, so the 50-damage hit below destroys the player's only mech.
			damage.maxHP = 10f;
			PlayerActor.instance = mech.AddComponent<Actor>();
			Button menu, up, down;
			Text upText;
			SpectatorUI spectator;
			PauseMenu(out menu, out up, out down, out upText, out spectator);
			// One mech is available, from the one-mech player data written in the constructor.
			Assert.Equal(1, _match.availableMechsCount);

			damage.AffectHp(new DamageInfo(50f, null, 0));
			menu.onClick.Invoke();
			// With no mech left to take, the up button offers SeeGame instead of a new mech.
			Assert.Equal(Game.Localization.Localization.GetText("SeeGame"), upText.text);
			Assert.False(spectator.IsShown);
			// Choosing to watch uses up the last slot (0 available) and shows the spectator UI.
			up.onClick.Invoke();

			Assert.Equal(0, _match.availableMechsCount);
			Assert.True(spectator.IsShown);
		}

		[Fact]
		public void ThePauseUIsMenuChangesTheRobotAndClosesOrLeavesAndStaysOpen()
		{
			var root = new GameObject("GameplayPauseUI");
			// The root stays inactive until the private fields of PauseMenuView and
			// GameplayPauseUI are set.
			root.SetActive(false);
			var view = Part<PauseMenuView>(root, "PauseMenuView");
			var menu = new GameObject("Menu");
			menu.SetActive(false);
			menu.transform.SetParent(view.transform);
			Button up, down;
			Text upText;
			// PauseMenuView's fields are private, so they are written by reflection in the same
			// way Set does.
			view.GetType().GetField("_menu", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(view, menu);
			view.GetType().GetField("_upButton", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(view, up = Part<Button>(root, "Up"));
			view.GetType().GetField("_downButton", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(view, down = Part<Button>(root, "Down"));
			view.GetType().GetField("_upText", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(view, upText = Part<Text>(root, "UpText"));
			var pause = root.AddComponent<GameplayPauseUI>();
			Set(pause, "_pauseMenuView", view);
			Set(pause, "_menuButton", Part<Button>(root, "MenuButton"));
			Set(pause, "_mainButtonText", Part<Text>(root, "MainButtonText"));
			root.SetActive(true);
			EngineLoop.RunFrame();
			int changes = 0, leaves = 0;
			// Counters replace the change and leave callbacks, so each click can be matched to the
			// action it ran.
			pause.changeRobot = () => changes++;
			pause.leaveGame = () => leaves++;

			pause.ShowMenu();
			Assert.True(pause.IsMenuVisible);
			Assert.Equal(Game.Localization.Localization.GetText("ChangeRobot"), upText.text);
			Assert.True(up.interactable);
			// The down button runs leaveGame once but leaves the menu open.
			down.onClick.Invoke();
			Assert.Equal(1, leaves);
			Assert.True(pause.IsMenuVisible);
			// The up button runs changeRobot and closes the menu.
			up.onClick.Invoke();
			Assert.Equal(1, changes);
			Assert.False(pause.IsMenuVisible);

			pause.ShowMenu();
			// Once the match is left while the menu is open, the up button is no longer
			// interactable.
			_match.LeaveMatch("Menu", -1, LeaveMatchReason.leave_from_pauseui);
			Assert.False(up.interactable);
		}
	}
}
