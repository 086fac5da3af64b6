using System;
using UnityEngine;

namespace Game.AnimActor
{
	/// <summary>
	/// An ability's button in the battle HUD: it shows the ability's state on its AbilityView and
	/// passes the view's taps on.
	/// </summary>
	public class AbilityUI : MonoBehaviour, IActionEventProvider
	{
		public enum State
		{
			disable,
			active,
			processToEnable,
			processToDisable,
			broken
		}

		[SerializeField]
		private AbilityView _view;

		public event Action<IActionEventProvider> ActionEvent;

		/// <summary>
		/// A duration shows the way there first: processToEnable and active count it down before
		/// showing the ability on, processToDisable and disable before showing it ready again.
		/// </summary>
		public void SetState(State state, float duration = 0f)
		{
			switch (state)
			{
				case State.active:
				case State.processToEnable:
					_view.SetState(AbilityView.State.Active, duration);
					break;
				case State.broken:
					_view.SetState(AbilityView.State.Broken);
					break;
				default:
					_view.SetState(AbilityView.State.Inactive, duration);
					break;
			}
		}

		private void Awake()
		{
			_view.ActionEvent += OnViewAction;
		}

		private void OnDestroy()
		{
			_view.ActionEvent -= OnViewAction;
		}

		private void OnViewAction(IActionEventProvider view)
		{
			if (ActionEvent != null)
			{
				ActionEvent(this);
			}
		}
	}
}
