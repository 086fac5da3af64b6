/*
 * Sector progress bar that also turns its transform about Z as segments change, applying only the
 * difference from the last angle so the rotations accumulate.
 */
using UnityEngine;
using Game.UI;
using Game.Utils;

namespace Game.UI
{
	[AddComponentMenu( "Game/UI/Sector Progress Bar Center" )]
	public class SectorProgressBarCenter : SectorProgressBar
	{
		private float _lastRotationAngle;
		private float _anglePerSegment;

		private Transform _transform;

		#region Implementation

		protected override bool UpdateIndices()
		{
			if( base.UpdateIndices() )
			{
				// Example: min angle 0, max 360 and 36 segments give 5 degrees per segment; a last
				// segment of 30 yields (36 - 30) * 5 = 30 degrees.
				var currentAngle = (segmentCount - currentLastSegment) * _anglePerSegment;
				var rotationAngle = currentAngle - _lastRotationAngle;
				_lastRotationAngle = currentAngle;
				_transform.localRotation *= Math.RotationAroundZ( rotationAngle );
				return true;
			}
			return false;
		}

		protected override void Start()
		{
			_transform = base.transform;
			_anglePerSegment = (maxAngle - minAngle) * 0.5f / segmentCount;
			base.Start();
		}

		#endregion
	}
}
