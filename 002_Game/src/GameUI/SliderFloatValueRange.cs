using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// A progress bar set by a fraction from 0 to 1, which it maps onto the part of its slider
	/// between _from and _to (e.g. a bar drawn over only part of its frame).
	/// </summary>
	[RequireComponent(typeof(Slider))]
	public class SliderFloatValueRange : MonoBehaviour
	{
		[SerializeField] private float _from = 0f;
		[SerializeField] private float _to = 1f;

		private Slider _slider;
		private float _value;

		private Slider Slider
		{
			get
			{
				if (_slider == null)
				{
					_slider = GetComponent<Slider>();
				}
				return _slider;
			}
		}

		/// <summary>
		/// The fraction shown, clamped to 0..1.
		/// </summary>
		public float value
		{
			get { return _value; }
			set
			{
				_value = Mathf.Clamp01(value);
				var slider = Slider;
				slider.value = Mathf.Lerp(slider.minValue, slider.maxValue, Mathf.Lerp(_from, _to, _value));
			}
		}
	}
}
