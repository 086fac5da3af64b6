/*
 * Color blinker driven by a UI control's state: it blinks only when the control goes from Disabled
 * to Enabled and stops on any other transition.
 */
using UnityEngine;
using Game.Common;

namespace Game.UI
{
	public class UIControlStateEnableBlinker : ColorBlinker
	{
		[SerializeField]
		private MonoBehaviour _uiControlStateComponent;

		private void Start()
		{
			var uiControlStateIface = _uiControlStateComponent as IStatefulUIControl;
			if( uiControlStateIface != null )
			{
				uiControlStateIface.UIControlStateChangedEvent += OnStateChanged;
			}
			else
			{
				// Clearing the field when the component lacks the interface keeps OnDestroy from
				// unsubscribing through a null cast.
				_uiControlStateComponent = null;
			}
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			if( _uiControlStateComponent != null )
			{
				(_uiControlStateComponent as IStatefulUIControl).UIControlStateChangedEvent -= OnStateChanged;
			}
			_uiControlStateComponent = null;
		}

		private void OnStateChanged(UIControlState newState, UIControlState oldState, IStatefulUIControl uiControlStateIface)
		{
			if( oldState == UIControlState.Disabled && newState == UIControlState.Enabled )
			{
				StartBlinking();
			}
			else
			{
				StopBlinking( false );
			}
		}
	}
}
