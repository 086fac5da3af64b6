/*
 * Color effect that tints a component while a referenced UI control is disabled. Start derives an
 * enable pair that inverts the serialized disable pair, subscribes to the control's state event
 * and, if the control does not start Enabled, replays its state as a change from Enabled.
 * Disabling applies the disable pair and returning from Disabled to Enabled applies the inverse;
 * other transitions leave the color alone. Subclasses reuse both pairs through the protected
 * properties.
 */
using UnityEngine;
using Game.Common;

namespace Game.UI
{
	public class TwoStateColorEffect : ColorModificator
	{
		private Color _enableColorMultiplier;
		private Color _enableColorAddition;
		[SerializeField]
		private Vector4 _disableColorMultiplier;
		[SerializeField]
		private Vector4 _disableColorAddition;

		[SerializeField]
		private MonoBehaviour _controlStateComponent;

		protected Color enableColorMultiplier
		{
			get { return _enableColorMultiplier; }
		}

		protected Color enableColorAddition
		{
			get { return _enableColorAddition; }
		}

		protected Color disableColorMultiplier
		{
			get { return _disableColorMultiplier; }
		}

		protected Color disableColorAddition
		{
			get { return _disableColorAddition; }
		}

		protected override void Start()
		{
			base.Start();
			// The inverse of x * m + a is x * (1 / m) - a / m: m 2 and a 0.1 give 0.5 and -0.05,
			// and (x * 2 + 0.1) * 0.5 - 0.05 = x. A zero component makes it infinite.
			_enableColorMultiplier.r = 1 / _disableColorMultiplier.x;
			_enableColorMultiplier.g = 1 / _disableColorMultiplier.y;
			_enableColorMultiplier.b = 1 / _disableColorMultiplier.z;
			_enableColorMultiplier.a = 1 / _disableColorMultiplier.w;
			_enableColorAddition.r = -_disableColorAddition.x * _enableColorMultiplier.r;
			_enableColorAddition.g = -_disableColorAddition.y * _enableColorMultiplier.g;
			_enableColorAddition.b = -_disableColorAddition.z * _enableColorMultiplier.b;
			_enableColorAddition.a = -_disableColorAddition.w * _enableColorMultiplier.a;
			// The referenced component must implement IStatefulUIControl; otherwise the cast
			// yields null and subscribing throws.
			var controlStateComp = _controlStateComponent as IStatefulUIControl;
			controlStateComp.UIControlStateChangedEvent += OnUIControlStateChanged;
			var state = controlStateComp.state;
			if( state != UIControlState.Enabled )
			{
				OnUIControlStateChanged( state, UIControlState.Enabled, controlStateComp );
			}
		}

		protected virtual void OnDestroy()
		{
			if( _controlStateComponent != null )
			{
				(_controlStateComponent as IStatefulUIControl).UIControlStateChangedEvent -= OnUIControlStateChanged;
			}
			_controlStateComponent = null;
		}

		protected virtual void OnUIControlStateChanged(
			UIControlState newState,
			UIControlState oldState,
			IStatefulUIControl changedStateControl)
		{
			if( newState == UIControlState.Enabled )
			{
				if( oldState == UIControlState.Disabled )
				{
					ModColor( _enableColorMultiplier, _enableColorAddition );
				}
			}
			else
			{
				if( newState == UIControlState.Disabled )
				{
					ModColor((Color)_disableColorMultiplier, (Color)_disableColorAddition);
				}
			}
		}
	}
}
