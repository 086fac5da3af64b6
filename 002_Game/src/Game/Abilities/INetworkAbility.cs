/*
 * Ability identified by a network AbilityType that receives activation changes with a version and
 * an activation time in milliseconds.
 */
namespace Game.Abilities
{
	using BattleMechs.Client.Game;

	public interface INetworkAbility : IAbility
	{
		BattleMechs.Client.Game.AbilityType AbilityNetworkId { get; }

		void AbilityStateChange(AbilityType abilityType, bool activated, int version, int activateTimeMilliSeconds);
	}
}
