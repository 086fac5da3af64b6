using System;
using UnityEngine;

namespace Game.UI
{
	/// <summary>
	/// A UI control with a Disabled/Enabled/Active state; each change of state is announced with
	/// the new state, the old one and the control. Enabling the component enables a disabled
	/// control, disabling it disables the control.
	/// </summary>
	public abstract class StatefullUIControl : MonoBehaviour, IStatefulUIControl
	{
		private UIControlState _state = UIControlState.Disabled;

		public event Action<UIControlState, UIControlState, IStatefulUIControl> UIControlStateChangedEvent;

		public UIControlState state
		{
			get
			{
				return _state;
			}
			set
			{
				if (_state == value)
				{
					return;
				}

				var oldState = _state;
				_state = value;
				if (UIControlStateChangedEvent != null)
				{
					UIControlStateChangedEvent(value, oldState, this);
				}
			}
		}

		protected virtual void OnEnable()
		{
			if (_state == UIControlState.Disabled)
			{
				state = UIControlState.Enabled;
			}
		}

		protected virtual void OnDisable()
		{
			state = UIControlState.Disabled;
		}
	}
}
