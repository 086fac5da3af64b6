using UnityEngine;

namespace Game.Abilities.Components
{
	/// <summary>
	/// A part of an ability stage: its state inits it, switches it on and off with the stage, and
	/// stops it when the ability stops.
	/// </summary>
	public abstract class AbilityComponent : MonoBehaviour
	{
		protected NetworkAbilityCustomizable _ability;

		public virtual void Init(NetworkAbilityCustomizable ability)
		{
			_ability = ability;
		}

		public abstract void Activate();

		public abstract void Deactivate();

		/// <summary>
		/// The ability stops while this stage runs: the component is switched off as on leaving.
		/// </summary>
		public virtual void Stop()
		{
			Deactivate();
		}
	}
}
