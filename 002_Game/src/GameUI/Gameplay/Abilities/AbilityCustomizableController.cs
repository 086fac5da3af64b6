/*
 * Follows the local player's NetworkAbilityCustomizable and rebinds whenever PlayerActor's
 * instance changes. On binding, each part gets the ability state at its own index, or null past
 * the end. From then on, at bind and on each StateChanged, only the part whose index holds the
 * current state stays active. With no ability every part is hidden, and taps reach the ability
 * only while one is bound.
 */
using System.Collections.Generic;
using Game.Abilities;
using Game.Abilities.States;
using Game.Actor;
using Game.Common;
using UnityEngine;

namespace GameUI.Gameplay.Abilities
{
	/// <summary>
	/// The HUD of the local player's staged ability: its state parts follow the ability's states by
	/// index, only the running state's part is shown, and a tap goes to the ability.
	/// </summary>
	public class AbilityCustomizableController : MonoBehaviour
	{
		[SerializeField]
		private AbilityUiStateController[] _stateControllers;

		private NetworkAbilityCustomizable _ability;

		public void OnClick()
		{
			if (_ability != null)
			{
				_ability.OnClick();
			}
		}

		private void Start()
		{
			PlayerActor.InstanceChangedEvent += Bind;
			Bind(PlayerActor.instance);
		}

		private void OnDestroy()
		{
			PlayerActor.InstanceChangedEvent -= Bind;
			Unbind();
		}

		private void Bind(IActor player)
		{
			// Unbinding first drops the StateChanged handler from the previous ability, so that
			// ability cannot redraw this HUD later.
			Unbind();
			_ability = Iface.FindIface<NetworkAbilityCustomizable>(player);
			if (_ability == null)
			{
				ShowState(null);
				return;
			}

			IList<AbilityState> states = _ability.States;
			for (int i = 0; i < _stateControllers.Length; i++)
			{
				_stateControllers[i].Init(this, i < states.Count ? states[i] : null);
			}

			_ability.StateChanged += OnStateChanged;
			ShowState(_ability.CurrentState);
		}

		private void Unbind()
		{
			if (_ability != null)
			{
				_ability.StateChanged -= OnStateChanged;
				_ability = null;
			}
		}

		private void OnStateChanged(AbilityState previousState, AbilityState newState)
		{
			ShowState(newState);
		}

		private void ShowState(AbilityState state)
		{
			IList<AbilityState> states = _ability != null ? _ability.States : null;
			for (int i = 0; i < _stateControllers.Length; i++)
			{
				// With three states and four parts, part 3 never shows, and while states[1] runs
				// only part 1 is active.
				bool shown = state != null && states != null && i < states.Count && states[i] == state;
				_stateControllers[i].gameObject.SetActive(shown);
			}
		}
	}
}
