// Stands in for Unity's UI Slider: value stays within minValue..maxValue and fires onValueChanged when it changes.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float>
		{
		}

		[SerializeField]
		private float _minValue;
		[SerializeField]
		private float _maxValue = 1f;
		[SerializeField]
		private float _value;
		[SerializeField]
		private SliderEvent _onValueChanged = new SliderEvent();

		public SliderEvent onValueChanged
		{
			get { return _onValueChanged; }
			set { _onValueChanged = value; }
		}

		/// <summary>Changing a bound clamps the value into the new range.</summary>
		public float minValue
		{
			get { return _minValue; }
			set
			{
				_minValue = value;
				Set(_value);
			}
		}

		public float maxValue
		{
			get { return _maxValue; }
			set
			{
				_maxValue = value;
				Set(_value);
			}
		}

		public virtual float value
		{
			get { return _value; }
			set { Set(value); }
		}

		private void Set(float input)
		{
			float clamped = Mathf.Clamp(input, _minValue, _maxValue);
			if (clamped == _value)
				return;
			_value = clamped;
			_onValueChanged.Invoke(clamped);
		}
	}
}
