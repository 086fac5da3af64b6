/*
 * Builds battle markers from hand-wired components and drives them through actor statuses and game
 * settings. A status manager on each mech holds statuses in a dictionary and raises Changed on
 * every Set, so the marker's status controller reacts at once. Small recorders capture the last
 * value each view delegate receives. The tests cover a jammer hiding a marker and lighting its
 * icon, and a dark zone hiding an actor in a zone other than the local player's. They also cover
 * the health bar following damage and the show setting, and a fresh settings manager reading that
 * setting back.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Game.Actor;
using Game.Core;
using Game.Damage;
using Game.PlayerStatuses;
using Game.UI.ActorMarkers;
using Game.UI.ActorMarkers.PlayerStatus;
using GameUI;
using GameUI.Tools.BoolViewDelegates;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Hud
{
	/// <summary>
	/// A battle marker follows the statuses of its actor: a jammed actor, or one outside the local
	/// player's dark zone, is hidden; its health bar follows the player's health bar setting.
	/// </summary>
	public class ActorMarkerTests
	{
		/// <summary>
		/// An actor's statuses, as a mech part the marker finds through Iface.
		/// </summary>
		private class StatusManager : MonoBehaviour, IPlayerStatusManager
		{
			/// <summary>
			/// IsActive reports only whether a key is present; entries may be filled directly
			/// before a marker listens, without raising Changed.
			/// </summary>
			public readonly Dictionary<PlayerStatusType, IPlayerStatus> Statuses = new Dictionary<PlayerStatusType, IPlayerStatus>();

			public event Action<PlayerStatusType> Changed;

			/// <summary>
			/// Null removes the status and anything else replaces it; Changed fires either way
			/// after the dictionary is updated, so listeners read the new state.
			/// </summary>
			public void Set(PlayerStatusType type, IPlayerStatus status)
			{
				if (status == null)
					Statuses.Remove(type);
				else
					Statuses[type] = status;
				Changed(type);
			}

			public IPlayerStatus GetStatusByType(PlayerStatusType type)
			{
				IPlayerStatus status;
				return Statuses.TryGetValue(type, out status) ? status : null;
			}

			public bool IsActive(PlayerStatusType type)
			{
				return Statuses.ContainsKey(type);
			}
		}

		private class Jammer : IPlayerStatus
		{
			public PlayerStatusType Type { get { return PlayerStatusType.Jammer; } }

			public uint ActiveTo { get { return 100; } }
		}

		private class BoolRecorder : BoolViewDelegate
		{
			/// <summary>
			/// Null until SetBool is first called, so a test can tell no call from a false one.
			/// </summary>
			public bool? Value;

			public override void SetBool(bool value)
			{
				Value = value;
			}
		}

		/// <summary>
		/// Writes a private field declared on the target's own type.
		/// </summary>
		private static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		/// <summary>
		/// Puts an Actor and the status manager on the same object.
		/// </summary>
		private static StatusManager NewMech(string name)
		{
			var mech = new GameObject(name);
			mech.AddComponent<Actor>();
			return mech.AddComponent<StatusManager>();
		}

		/// <summary>
		/// A marker with the status controller of the first commit's prefab: invisibility and a
		/// jammer icon.
		/// </summary>
		private static ActorMarker NewMarker(out BoolRecorder invisible, out BoolRecorder jammerIcon)
		{
			var markerObject = new GameObject("marker");
			var marker = markerObject.AddComponent<ActorMarker>();
			var icon = new GameObject("jammer");
			icon.transform.SetParent(markerObject.transform);
			var jammer = icon.AddComponent<SimplePlayerStatusController>();
			jammerIcon = icon.AddComponent<BoolRecorder>();
			Set(jammer, "_statusType", PlayerStatusType.Jammer);
			Set(jammer, "_isActiveDelegates", new BoolViewDelegate[] { jammerIcon });
			invisible = markerObject.AddComponent<BoolRecorder>();
			var statuses = markerObject.AddComponent<ActorMarkerPlayerStatusController>();
			Set(statuses, "_actorMarker", marker);
			Set(statuses, "_invisibleDelegates", new BoolViewDelegate[] { invisible });
			Set(statuses, "_statusControllers", new PlayerStatusController[] { jammer });
			return marker;
		}

		[Fact]
		public void JammedActorsMarkerIsHiddenUntilTheJammerEnds()
		{
			EngineLoop.Reset();
			PlayerActor.instance = null;
			var enemy = NewMech("enemy");
			// Filled before the marker exists, so only the later Set raises Changed for the marker
			// to act on.
			enemy.Statuses[PlayerStatusType.Jammer] = new Jammer();
			BoolRecorder invisible, jammerIcon;
			var marker = NewMarker(out invisible, out jammerIcon);
			EngineLoop.RunFrame();

			marker.SetActor(enemy.GetComponent<Actor>(), MarkerType.Enemy);
			enemy.Set(PlayerStatusType.Jammer, new Jammer());

			Assert.True(invisible.Value);
			Assert.True(jammerIcon.Value);

			enemy.Set(PlayerStatusType.Jammer, null);

			Assert.False(invisible.Value);
			Assert.False(jammerIcon.Value);
		}

		[Fact]
		public void ActorInAnotherDarkZoneThanThePlayerIsHidden()
		{
			EngineLoop.Reset();
			var player = NewMech("player");
			PlayerActor.instance = player.GetComponent<Actor>();
			// The local player is in zone 2 and the enemy will be in zone 1, so the enemy stays
			// hidden until the player moves to zone 1 too.
			player.Statuses[PlayerStatusType.DarkZone] = new DarkZonePlayerStatus(2, 100);
			var enemy = NewMech("enemy");
			BoolRecorder invisible, jammerIcon;
			var marker = NewMarker(out invisible, out jammerIcon);
			EngineLoop.RunFrame();
			marker.SetActor(enemy.GetComponent<Actor>(), MarkerType.Enemy);

			enemy.Set(PlayerStatusType.DarkZone, new DarkZonePlayerStatus(1, 100));
			Assert.True(invisible.Value);

			player.Set(PlayerStatusType.DarkZone, new DarkZonePlayerStatus(1, 100));
			Assert.False(invisible.Value);

			// PlayerActor.instance is static, so it is cleared for the tests that follow.
			PlayerActor.instance = null;
		}

		[Fact]
		public void HealthBarFollowsTheHealthBarSetting()
		{
			EngineLoop.Reset();
			Tests.Core.GameApp.Running();
			PlayerActor.instance = null;
			var settings = ApplicationContext.GameSettingsManager;
			settings.ActorMarkerHealthBarSettings = new ActorMarkerHealthBarSettings(ActorMarkerHealthBarSettings.ShowSettings.On);
			var enemy = new GameObject("enemy");
			var damage = enemy.AddComponent<DamageController>();
			damage.maxHP = 200f;
			var actor = enemy.AddComponent<Actor>();
			// Runs the actor's start-up at once instead of waiting for a frame.
			actor.Start();
			var marker = new GameObject("marker").AddComponent<ActorMarker>();
			var bar = new GameObject("bar");
			var fill = bar.AddComponent<Image>();
			var healthBar = bar.AddComponent<HealthBarController>();
			Set(healthBar, "_fill", fill);
			// The marker is kept inactive while the controller's fields are written, so its enable
			// step sees them.
			marker.gameObject.SetActive(false);
			var controller = marker.gameObject.AddComponent<ActorMarkerHealthBarController>();
			Set(controller, "_actorMarker", marker);
			Set(controller, "_healthBarController", healthBar);
			Set(controller, "_watchedTypes", MarkerType.Enemy | MarkerType.Friend);
			marker.gameObject.SetActive(true);

			marker.SetActor(actor, MarkerType.Enemy);
			damage.AffectHp(new DamageInfo(50f, null, 0));

			Assert.True(bar.activeSelf);
			// 50 damage from a 200 maximum leaves 150, and 150/200 = 0.75.
			Assert.Equal(0.75f, fill.fillAmount, 3);

			settings.ActorMarkerHealthBarSettings = new ActorMarkerHealthBarSettings(ActorMarkerHealthBarSettings.ShowSettings.Off);

			Assert.False(bar.activeSelf);
		}

		[Fact]
		public void HealthBarSettingIsKeptForTheNextStart()
		{
			Tests.Core.GameApp.Running();
			ApplicationContext.GameSettingsManager.ActorMarkerHealthBarSettings =
				new ActorMarkerHealthBarSettings(ActorMarkerHealthBarSettings.ShowSettings.OnHealer);

			// A new manager reads the stored setting in Begin, so the OnHealer value written
			// through the running manager comes back.
			var next = new GameSettingsManager();
			next.Begin();

			Assert.Equal(ActorMarkerHealthBarSettings.ShowSettings.OnHealer, next.ActorMarkerHealthBarSettings.ShowSetting);
		}
	}
}
