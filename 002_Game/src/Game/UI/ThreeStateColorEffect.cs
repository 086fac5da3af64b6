/*
 * Extends the two-state effect with an Active state tinted by its own serialized pair, whose
 * inverse is derived in Start before the base class subscribes. Most transitions undo the old
 * state's tint and apply the new one.
 */
using Game.Common;
using UnityEngine;

namespace Game.UI
{
	public class ThreeStateColorEffect : TwoStateColorEffect
	{
		[SerializeField]
		private Vector4 _activateColorMultiplier;
		[SerializeField]
		private Vector4 _activateColorAddition;
		private Color _deactivateColorMultiplier;
		private Color _deactivateColorAddition;
	
		protected override void Start()
		{
			// Same inversion as the base's enable pair, so mapping x * m + a and then applying
			// this pair returns x.
			_deactivateColorMultiplier.r = 1 / _activateColorMultiplier.x;
			_deactivateColorMultiplier.g = 1 / _activateColorMultiplier.y;
			_deactivateColorMultiplier.b = 1 / _activateColorMultiplier.z;
			_deactivateColorMultiplier.a = 1 / _activateColorMultiplier.w;
			_deactivateColorAddition.r = -_activateColorAddition.x * _deactivateColorMultiplier.r;
			_deactivateColorAddition.g = -_activateColorAddition.y * _deactivateColorMultiplier.g;
			_deactivateColorAddition.b = -_activateColorAddition.z * _deactivateColorMultiplier.b;
			_deactivateColorAddition.a = -_activateColorAddition.w * _deactivateColorMultiplier.a;
			base.Start();
		}

		protected override void OnUIControlStateChanged(
			UIControlState newState,
			UIControlState oldState,
			IStatefulUIControl changedStateControl)
		{
			if( newState == UIControlState.Active )
			{
				ModColor((Color)_activateColorMultiplier, (Color)_activateColorAddition);
			}
			else if( newState == UIControlState.Enabled )
			{
				if( oldState == UIControlState.Enabled )
				{
					SetColor(enableColorMultiplier);
				}
				else if( oldState == UIControlState.Active )
				{
					ModColor(_deactivateColorMultiplier, _deactivateColorAddition);
				}
				else
				{
					ModColor(enableColorMultiplier, enableColorAddition);
				}
			}
			else if( oldState == UIControlState.Enabled )
			{
				ModColor(disableColorMultiplier, disableColorAddition);
			}
			else
			{
				// When the old state was not Enabled, for example Active, this composed pair
				// undoes activation and then disables, since (x * d + e) * D + A = x * dD + eD +
				// A.
				ModColor(_deactivateColorMultiplier * disableColorMultiplier, _deactivateColorAddition * disableColorMultiplier + disableColorAddition);
			}

			return;
		}
	}
}
