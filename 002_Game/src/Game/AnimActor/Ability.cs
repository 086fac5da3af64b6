using System;
using Game.Abilities;
using Game.Actor;
using Game.ActorNetwork;
using Game.Common;
using Scripts.Utils;
using UnityEngine;

namespace Game.AnimActor
{
	/// <summary>
	/// An ability of an actor. On the player's own actor it puts its button (the _uiPrefab) up
	/// while the actor is active; a tap asks the WillStartAbilityEvent handlers, and if none denies
	/// it the ability starts.
	/// </summary>
	public abstract class Ability : BehaviourActorComponent
	{
		[SerializeField]
		protected string _name;
		[SerializeField]
		protected string _icon;
		[SerializeField]
		private GameObject _uiPrefab;

		private GameObject _ui;

		public event WillStartAbilityDelegate WillStartAbilityEvent;

		/// <summary>
		/// True when the ability started.
		/// </summary>
		public bool TryStartAbility()
		{
			bool isStartDenied = false;
			if (WillStartAbilityEvent != null)
			{
				WillStartAbilityEvent(ref isStartDenied);
			}

			if (isStartDenied)
			{
				return false;
			}

			StartAbility();
			return true;
		}

		public virtual string GetAbilityName()
		{
			return _name;
		}

		public virtual string GetAbilityIcon()
		{
			return _icon;
		}

		public override void OnActorActivate()
		{
			base.OnActorActivate();
			if (_ui == null && _uiPrefab != null && Iface.FindIface<IActorNetwork>(actor).IsLocalControlled())
			{
				_ui = Activate();
			}
		}

		public override void OnActorDeactivate()
		{
			base.OnActorDeactivate();
			Deactivate();
		}

		protected abstract void StartAbility();

		/// <summary>
		/// Puts the button up and listens to its taps; returns the button's object.
		/// </summary>
		protected virtual GameObject Activate()
		{
			var ui = Instantiate(_uiPrefab);
			var abilityUI = ui.GetComponent<AbilityUI>();
			if (abilityUI != null)
			{
				abilityUI.ActionEvent += OnUIAction;
			}

			return ui;
		}

		/// <summary>
		/// Takes the button down.
		/// </summary>
		protected virtual void Deactivate()
		{
			if (_ui != null)
			{
				Destroy(_ui);
			}

			_ui = null;
		}

		protected virtual void LateUpdate()
		{
			// Nothing to follow by default.
		}

		protected override void RemoveComponent()
		{
			Deactivate();
			base.RemoveComponent();
		}

		protected override void OnDestroy()
		{
			Deactivate();
			base.OnDestroy();
		}

		private void OnUIAction(IActionEventProvider provider)
		{
			TryStartAbility();
		}
	}
}
