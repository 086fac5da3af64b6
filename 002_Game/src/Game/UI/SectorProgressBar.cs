using UnityEngine;
using Game.Common;

namespace Game.UI
{
	/// <summary>
	/// A progress bar of segments over a sector from minAngle to maxAngle: floatValue between min
	/// and max fills the first currentLastSegment of segmentCount segments. Subclasses show the
	/// fill in UpdateIndices, which reports whether the filled count changed.
	/// </summary>
	[AddComponentMenu("Game/UI/Sector Progress Bar")]
	public class SectorProgressBar : MonoBehaviour, IFloatValueDependent, IRangeDependent
	{
		[SerializeField]
		private float _min;
		[SerializeField]
		private float _max = 1.0f;
		[SerializeField]
		private float _floatValue;
		[SerializeField]
		private int _segmentCount = 10;
		[SerializeField]
		private float _minAngle;
		[SerializeField]
		private float _maxAngle = 360.0f;

		/// <summary>
		/// Before Start, the setters only store values; -1 until the first UpdateIndices.
		/// </summary>
		private bool _isStarted;
		private int _currentLastSegment = -1;

		public int segmentCount
		{
			get { return _segmentCount; }
		}

		public int currentLastSegment
		{
			get { return _currentLastSegment; }
		}

		public float minAngle
		{
			get { return _minAngle; }
		}

		public float maxAngle
		{
			get { return _maxAngle; }
		}

		public float min
		{
			set
			{
				_min = value;
				Refresh();
			}
		}

		public float max
		{
			set
			{
				_max = value;
				Refresh();
			}
		}

		public float floatValue
		{
			set
			{
				_floatValue = value;
				Refresh();
			}
		}

		protected virtual void Start()
		{
			_isStarted = true;
			UpdateIndices();
		}

		/// <summary>
		/// Recounts the filled segments (a value at or below min fills none, at or above max all);
		/// true when the count changed.
		/// </summary>
		protected virtual bool UpdateIndices()
		{
			var range = _max - _min;
			var fill = range > 0 ? Mathf.Clamp01((_floatValue - _min) / range) : 0.0f;
			var lastSegment = Mathf.RoundToInt(fill * _segmentCount);
			if (lastSegment == _currentLastSegment)
			{
				return false;
			}

			_currentLastSegment = lastSegment;
			return true;
		}

		private void Refresh()
		{
			if (_isStarted)
			{
				UpdateIndices();
			}
		}
	}
}
