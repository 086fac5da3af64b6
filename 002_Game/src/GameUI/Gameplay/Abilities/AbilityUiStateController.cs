using Game.Abilities.States;
using UnityEngine;

namespace GameUI.Gameplay.Abilities
{
	/// <summary>
	/// The HUD part shown while one state of the player's staged ability runs.
	/// </summary>
	public abstract class AbilityUiStateController : MonoBehaviour
	{
		protected AbilityCustomizableController _abilityController;
		protected AbilityState _state;

		/// <summary>
		/// The state is null when the ability has fewer states than the HUD has parts.
		/// </summary>
		public virtual void Init(AbilityCustomizableController abilityController, AbilityState state)
		{
			_abilityController = abilityController;
			_state = state;
		}
	}
}
