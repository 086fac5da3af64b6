/*
 * Gives the stats multiplier for a duration type: Cooldown uses the AbilityCooldown stat, while
 * any other type or a null component yields 1.
 */
namespace Game.Abilities {
	using Actor.Components;

	public static class AbilityStateWithDurationTypeExtension {
		public static float GetModificator(this MechStatsComponent component, AbilityStateWithDurationType type) {
			if (component == null) {
				return 1;
			}
			switch (type) {
				case AbilityStateWithDurationType.Cooldown:
					return component.Stats.AbilityCooldown;
				default:
					return 1;
			}
		}
	}
}
