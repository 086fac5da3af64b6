using System;
using Scripts.Utils;
using UnityEngine;

namespace Game.Abilities.Conditions
{
	/// <summary>
	/// A check an ability stage waits on. Subclasses set State while active; listeners hear only
	/// real changes.
	/// </summary>
	public abstract class Condition : MonoBehaviour
	{
		protected NetworkAbilityCustomizable _ability;

		private bool _state;

		public event Action<bool> StateChanged;

		public bool State
		{
			get { return _state; }
			protected set
			{
				if (_state == value)
				{
					return;
				}

				_state = value;
				StateChanged.SafeInvoke(_state);
			}
		}

		public virtual void Init(NetworkAbilityCustomizable ability)
		{
			_ability = ability;
		}

		public abstract void Activate();

		public abstract void Deactivate();
	}
}
