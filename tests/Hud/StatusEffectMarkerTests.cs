/*
 * Builds an on-screen enemy marker wired to a status effect view and controller, feeds effects
 * through a test target, and reads the marker's Image. The config gives each kind a priority (Root
 * 1, DeathMark 3, Suppression 5) and its own sprite, so the sprite shown tells which effect won.
 * PlayerActor.instance is set or cleared before each case, because the avoided-effect case needs
 * the blocked shot to come from the local player. It is reset afterwards so other tests start with
 * none.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BattleMechs.Client.Game;
using Game.Actor;
using Game.Match;
using Game.UI.ActorMarkers;
using UI.Battle.StatusEffects;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Hud
{
	/// <summary>
	/// A battle marker shows the icon of its actor's effect of highest priority; an effect the local
	/// player's shot failed to put on (immunity) is shown for a while, then the current one again.
	/// </summary>
	public class StatusEffectMarkerTests
	{
		/// <summary>
		/// An effect that lasts 5 seconds and is marked as the local player's.
		/// </summary>
		private class Effect : IStatusEffect
		{
			public EffectKind Kind { get; set; }

			public float Duration { get { return 5f; } }

			public bool IsMine { get { return true; } }
		}

		/// <summary>
		/// The effects on a mech, as a part the marker finds through Iface.
		/// </summary>
		private class Target : MonoBehaviour, IStatusEffectTarget
		{
			public readonly List<IStatusEffect> Effects = new List<IStatusEffect>();

			public IEnumerable<IStatusEffect> ActiveEffects { get { return Effects; } }

			public event Action Changed;

			public event Action<IStatusEffect> EffectAdded;

			public event Action<EffectKind, IActor> AvoidedEffectWithImmune;

			/// <summary>
			/// Adds the effect, then raises EffectAdded and Changed in that order. Both are invoked
			/// with no null check, so the marker's controller must be subscribed before the first
			/// call.
			/// </summary>
			public void Add(EffectKind kind)
			{
				var effect = new Effect { Kind = kind };
				Effects.Add(effect);
				EffectAdded(effect);
				Changed();
			}

			public void Clear()
			{
				Effects.Clear();
				Changed();
			}

			/// <summary>
			/// Reports an effect blocked by immunity, together with the actor whose shot tried to
			/// apply it.
			/// </summary>
			public void Avoid(EffectKind kind, IActor by)
			{
				AvoidedEffectWithImmune(kind, by);
			}

			public bool HasEffect(EffectKind kind)
			{
				return Effects.Exists(e => e.Kind == kind);
			}
		}

		private static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		/// <summary>
		/// StatusEffectViewSettings keeps its priority and icon in private fields, so both are
		/// written by reflection after construction.
		/// </summary>
		private static StatusEffectViewSettings Settings(EffectKind kind, int priority, Sprite icon)
		{
			var settings = new StatusEffectViewSettings(kind);
			Set(settings, "_priority", priority);
			Set(settings, "_icon", icon);
			return settings;
		}

		/// <summary>
		/// Each kind gets its own sprite, so Assert.Same can tell which effect the marker shows.
		/// </summary>
		private readonly Dictionary<EffectKind, Sprite> _icons = new Dictionary<EffectKind, Sprite>
		{
			{ EffectKind.Root, new Sprite() },
			{ EffectKind.Suppression, new Sprite() },
			{ EffectKind.DeathMark, new Sprite() }
		};

		/// <summary>
		/// An on-screen marker of an enemy with the status-effect controller and view of the battle HUD.
		/// </summary>
		private Image NewMarker(Target enemy)
		{
			// One config serves both the view and the controller, so they agree on icons and
			// priorities.
			var config = ScriptableObject.CreateInstance<StatusEffectsConfig>();
			Set(config, "_settings", new[]
			{
				Settings(EffectKind.Root, 1, _icons[EffectKind.Root]),
				Settings(EffectKind.Suppression, 5, _icons[EffectKind.Suppression]),
				Settings(EffectKind.DeathMark, 3, _icons[EffectKind.DeathMark])
			});
			var markerObject = new GameObject("marker");
			var marker = markerObject.AddComponent<ActorMarker>();
			var icon = markerObject.AddComponent<Image>();
			var view = markerObject.AddComponent<StatusEffectView>();
			Set(view, "_icon", icon);
			Set(view, "_config", config);
			var controller = markerObject.AddComponent<ActorMarkerStatusEffectController>();
			Set(controller, "_statusEffectView", view);
			Set(controller, "_actorMarker", marker);
			Set(controller, "_statusEffectsConfig", config);
			// This frame runs after wiring and before the marker gets its actor, so the components
			// have started by then.
			EngineLoop.RunFrame();
			marker.ScreenState = ScreenState.OnScreen;
			// The enemy's Actor links the marker to the Target on the same object.
			marker.SetActor(enemy.GetComponent<Actor>(), MarkerType.Enemy);
			return icon;
		}

		private static Target NewMech(string name)
		{
			var mech = new GameObject(name);
			mech.AddComponent<Actor>();
			return mech.AddComponent<Target>();
		}

		[Fact]
		public void MarkerShowsTheEffectOfHighestPriority()
		{
			EngineLoop.Reset();
			Tests.Core.GameApp.Running();
			// With no local player, no avoided effect can count as the player's shot.
			PlayerActor.instance = null;
			var enemy = NewMech("enemy");
			var icon = NewMarker(enemy);

			enemy.Add(EffectKind.Root);
			enemy.Add(EffectKind.Suppression);
			enemy.Add(EffectKind.DeathMark);

			Assert.True(icon.enabled);
			// Suppression has the highest priority (5, above DeathMark at 3 and Root at 1), even
			// though it was added second.
			Assert.Same(_icons[EffectKind.Suppression], icon.sprite);

			enemy.Clear();

			// With no effects left, the icon is disabled rather than left showing the last sprite.
			Assert.False(icon.enabled);
		}

		[Fact]
		public void EffectAvoidedByThePlayersShotIsShownThenTheCurrentEffectAgain()
		{
			EngineLoop.Reset();
			Tests.Core.GameApp.Running();
			var player = NewMech("player");
			PlayerActor.instance = player.GetComponent<Actor>();
			var enemy = NewMech("enemy");
			var icon = NewMarker(enemy);
			enemy.Add(EffectKind.Root);

			// DeathMark was never on the enemy. It is shown because the player's actor was the one
			// whose effect was blocked.
			enemy.Avoid(EffectKind.DeathMark, player.GetComponent<Actor>());

			Assert.Same(_icons[EffectKind.DeathMark], icon.sprite);
			// After 40 frames the avoided effect's display has ended, and Root, still active, is
			// shown again.
			EngineLoop.RunFrames(40);
			Assert.Same(_icons[EffectKind.Root], icon.sprite);

			// Cleared so later tests do not see this player.
			PlayerActor.instance = null;
		}
	}
}
