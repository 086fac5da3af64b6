/*
 * Calls TurnOn when the ability enters any state listed in _activeStates and TurnOff on every
 * other state change, even if it is already off.
 */
using System;
using Game.Abilities.States;
using UnityEngine;

namespace Game.Abilities.ListeningComponents
{
	public abstract class OnOffListeningComponent : ListeningComponent
	{
		[SerializeField] protected AbilityState[] _activeStates;

		protected abstract void TurnOn();
		protected abstract void TurnOff();

		protected override void OnStateChanged(AbilityState previousState, AbilityState newState)
		{
			if (Array.IndexOf(_activeStates, newState) >= 0)
				TurnOn();
			else
				TurnOff();
		}
	}
}
