/*
 * Runs a rooted mech through the fade-in and fade-out of its root overlay. Resources.AssetLoader
 * is swapped for a loader that answers the overlay's path with a prepared object and passes any
 * other path to the loader found before; the old loader is restored in finally. A mech with id
 * Raptor_V1 gets an effect target, binds with a skinned body, and a RootFx child handed those
 * binds. Toggling the target's root effect raises its events, and frames then run while the alpha
 * on the spawned clone's material is checked.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BattleMechs.Client.Game;
using Game;
using Game.Actor;
using Game.Effects;
using Game.Match;
using UnityEngine;
using Xunit;

namespace Tests.Hud
{
	/// <summary>
	/// While a mech is rooted, its root overlay (loaded from Generated/Effects/Root by the mech's
	/// id, without "_V1") fades in over the mech's skin, and fades out when root ends.
	/// </summary>
	public class RootFxTests
	{
		/// <summary>
		/// A root effect that lasts 5 seconds and does not belong to the local player.
		/// </summary>
		private class Rooted : IStatusEffect
		{
			public EffectKind Kind { get; set; }

			public float Duration { get { return 5f; } }

			public bool IsMine { get { return false; } }
		}

		/// <summary>
		/// The effects on the mech, as a part RootFx finds through Iface.
		/// </summary>
		private class Target : MonoBehaviour, IStatusEffectTarget
		{
			/// <summary>
			/// Backs ActiveEffects. Set rewrites it before raising events, so handlers read the new
			/// state.
			/// </summary>
			public readonly List<IStatusEffect> Effects = new List<IStatusEffect>();

			public IEnumerable<IStatusEffect> ActiveEffects { get { return Effects; } }

			public event Action Changed;

			public event Action<IStatusEffect> EffectAdded;

			public event Action<EffectKind, IActor> AvoidedEffectWithImmune;

			/// <summary>
			/// Replaces all effects with at most one root effect. EffectAdded fires only when root
			/// is added, while Changed is invoked with no null check, so RootFx must already be
			/// listening by the first call.
			/// </summary>
			public void Set(bool rooted)
			{
				Effects.Clear();
				if (rooted)
				{
					var effect = new Rooted { Kind = EffectKind.Root };
					Effects.Add(effect);
					if (EffectAdded != null) EffectAdded(effect);
				}
				Changed();
			}

			public bool HasEffect(EffectKind kind)
			{
				return Effects.Exists(e => e.Kind == kind);
			}
		}

		/// <summary>
		/// Runs frames until the engine clock has advanced by the given number of seconds. This
		/// relies on each RunFrame moving Time.time forward.
		/// </summary>
		private static void RunSeconds(float seconds)
		{
			var end = Time.time + seconds;
			while (Time.time < end)
			{
				EngineLoop.RunFrame();
			}
		}

		[Fact]
		public void RootOverlayFadesInWhileRootedAndOutAfter()
		{
			EngineLoop.Reset();
			Tests.Core.GameApp.Running();
			var overlay = new GameObject("Raptor_root");
			overlay.AddComponent<SkinnedMeshRenderer>();
			var previous = Resources.AssetLoader;
			// Only the exact overlay path is answered here. Any other path goes to the previous
			// loader, or gives null when none was set.
			Resources.AssetLoader = (path, type) => path == "Generated/Effects/Root/Raptor_root" ? overlay : previous != null ? previous(path, type) : null;
			try
			{
				var mechObject = new GameObject("mech");
				var mech = mechObject.AddComponent<Mech>();
				// _id is private, so reflection writes it. The overlay path the loader answers is
				// built from this id.
				typeof(Mech).GetField("_id", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(mech, "Raptor_V1");
				var target = mechObject.AddComponent<Target>();
				var binds = mechObject.AddComponent<MechBinds>();
				binds.BaseRoot = mechObject.transform;
				var body = new GameObject("body");
				body.transform.SetParent(mechObject.transform, false);
				binds.SkinnedMechRender = body.AddComponent<SkinnedMeshRenderer>();
				// The spawned overlay is later expected to share this rootBone.
				binds.SkinnedMechRender.rootBone = body.transform;
				var fx = new GameObject("rootFx").AddComponent<RootFx>();
				fx.transform.SetParent(mechObject.transform, false);
				((MechBinds.IMechBindsDependant)fx).UpdateBinds(binds);

				target.Set(true);
				// The resource system answers from its own thread: frames run until the overlay is in.
				var deadline = DateTime.UtcNow.AddSeconds(10);
				// The loop ends when the clone appears under the mech or after 10 real seconds. On
				// a timeout, Find returns null and the test fails at the lookup below.
				while (mechObject.transform.Find("Raptor_root(Clone)") == null && DateTime.UtcNow < deadline)
				{
					EngineLoop.RunFrame();
				}
				// Two seconds is long enough for the fade-in to reach an alpha of exactly 1.
				RunSeconds(2f);
				var shown = mechObject.transform.Find("Raptor_root(Clone)").GetComponent<SkinnedMeshRenderer>();
				Assert.Same(body.transform, shown.rootBone);
				Assert.Equal(1f, shown.material.GetFloat("_Alpha"));

				target.Set(false);
				RunSeconds(0.3f);
				// At 0.3 s into the fade-out, the alpha must lie strictly between the two ends,
				// which shows a gradual fade rather than a jump.
				Assert.InRange(shown.material.GetFloat("_Alpha"), 0.01f, 0.99f);
				RunSeconds(2f);
				Assert.Equal(0f, shown.material.GetFloat("_Alpha"));
			}
			finally
			{
				// Restoring the loader stops the overlay from answering in later tests.
				Resources.AssetLoader = previous;
			}
		}
	}
}
