using System;
using System.Collections.Generic;
using Game.Abilities.States;
using Game.Abilities.States.Charges;
using Game.Actor;
using Game.Actor.Components;
using Game.ActorNetwork;
using Game.Common;
using Game.Utils.Timers;
using Scripts.Utils;
using UnityEngine;

namespace Game.Abilities
{
	/// <summary>
	/// An ability built from stages: its AbilityState list runs one state at a time, starting with
	/// the first when the actor activates. States move it on by index; a tap goes to the current
	/// state. Each change of state raises the version.
	/// </summary>
	public class NetworkAbilityCustomizable : BehaviourActorComponent
	{
		[SerializeField]
		private AbilityState[] _states;
		[SerializeField]
		private float _timerDuration;
		[SerializeField]
		private ChargeContainer _chargeContainer;

		private int _stateIndex = -1;
		private int _version;
		private Timer _timer;
		private IActorNetwork _actorNetwork;
		private MechStatsComponent _statsComponent;

		/// <summary>
		/// Passes the state left (null at the start) and the state entered.
		/// </summary>
		public event Action<AbilityState, AbilityState> StateChanged;

		/// <summary>
		/// The countdown shared by the timer states.
		/// </summary>
		public Timer Timer => _timer;

		public ChargeContainer ChargeContainer => _chargeContainer;

		public IActorNetwork ActorNetwork => _actorNetwork;

		public IList<AbilityState> States => _states;

		public AbilityState CurrentState => _stateIndex >= 0 ? _states[_stateIndex] : null;

		public override void OnActorStart()
		{
			_actorNetwork = Iface.FindIface<IActorNetwork>(actor);
			_statsComponent = Iface.FindIface<MechStatsComponent>(actor);
			_timer = new Timer(_timerDuration);

			for (int i = 0; i < _states.Length; i++)
			{
				_states[i].Init(this);
			}
		}

		public override void OnActorActivate()
		{
			GotoState(0);
		}

		public override void OnActorDeactivate()
		{
			StopStates();
		}

		/// <summary>
		/// The tap: the current state decides whether it moves on.
		/// </summary>
		public void OnClick()
		{
			var state = CurrentState;
			if (state != null)
			{
				state.UpdateState();
			}
		}

		/// <summary>
		/// After the last state the ability starts over with the first.
		/// </summary>
		public void GotoNextState()
		{
			GotoState((_stateIndex + 1) % _states.Length);
		}

		/// <summary>
		/// Steps back one state; the first state stays where it is.
		/// </summary>
		public void GotoPrevStage()
		{
			GotoState(Mathf.Max(0, _stateIndex - 1));
		}

		/// <summary>
		/// The old state is switched off before the new one is announced and switched on, so a new
		/// state that moves on at once leaves the changes in order.
		/// </summary>
		public void GotoState(int index)
		{
			if (index < 0 || index >= _states.Length)
			{
				Debug.LogWarning("[NetworkAbilityCustomizable] No state " + index);
				return;
			}

			var previous = CurrentState;
			if (previous != null)
			{
				previous.Deactivate();
			}

			_stateIndex = index;
			_version++;
			var next = _states[index];
			next.SetActivateTime(Time.realtimeSinceStartup);
			StateChanged.SafeInvoke(previous, next);
			next.Activate();
		}

		public int GetVersion()
		{
			return _version;
		}

		/// <summary>
		/// The mech's stats scale the timed stages; without stats the factor is 1.
		/// </summary>
		public float GetTimerFactor(AbilityStateWithDurationType type)
		{
			return _statsComponent.GetModificator(type);
		}

		protected override void OnDestroy()
		{
			StopStates();
			base.OnDestroy();
		}

		private void StopStates()
		{
			var state = CurrentState;
			_stateIndex = -1;
			if (state != null)
			{
				state.Stop();
			}

			if (_timer != null)
			{
				_timer.Stop();
			}
		}
	}
}
