/*
 * Checks that a mutator component applies its mutators when switched on and reverts them when
 * switched off. The component's only mutator adds 5 to Speed and returns 5 as its delta, and its
 * revert subtracts that delta. After a MutatorsController is injected, enabling should apply the
 * mutator and disabling should revert it. A mutator whose condition is false must touch nothing.
 */
using Game.Mutator;
using UnityEngine;
using Xunit;

namespace Tests.Misc
{
	/// <summary>
	/// A mutator component injected with a controller applies its mutators when switched on and
	/// gives their deltas back when switched off.
	/// </summary>
	public class MutatorTests
	{
		private class SpeedMutatorComponent : BaseMutatorComponent
		{
			public float Speed = 10f;
			public bool Allowed = true;

			public override void InitializeMutators()
			{
				// Trace: Speed 10, apply adds 5 and returns 5, giving 15; revert subtracts the
				// delta 5, giving 10 again.
				mutators.Add(new Mutator(() => Allowed, () => { Speed += 5f; return 5f; }, delta => Speed -= delta));
			}
		}

		[Fact]
		public void EnablingAppliesAndDisablingRevertsTheComponentsMutators()
		{
			EngineLoop.Reset();
			var component = new GameObject("mech").AddComponent<SpeedMutatorComponent>();
			component.InjectController(new MutatorsController());
			// The component is disabled for the first frame, so the switch on below is the one
			// expected to apply the mutator.
			component.enabled = false;
			EngineLoop.RunFrame();

			component.enabled = true;
			float applied = component.Speed;
			component.enabled = false;

			Assert.Equal(15f, applied);
			Assert.Equal(10f, component.Speed);
		}

		[Fact]
		public void MutatorThatIsNotAllowedIsNeitherAppliedNorReverted()
		{
			EngineLoop.Reset();
			var component = new GameObject("mech").AddComponent<SpeedMutatorComponent>();
			component.Allowed = false;
			component.InjectController(new MutatorsController());
			component.enabled = false;
			EngineLoop.RunFrame();

			component.enabled = true;
			component.enabled = false;

			// With Allowed false the apply lambda never runs, so Speed stays 10 and there is no
			// delta to revert.
			Assert.Equal(10f, component.Speed);
		}
	}
}
