using UnityEngine;
using UnityEngine.UI;

namespace Game.UI
{
	/// <summary>
	/// Fills an image by a value within 0..max (a progress bar or a circle); a max of zero or less
	/// shows it empty.
	/// </summary>
	public class ImageFloatValueRange : MonoBehaviour
	{
		[SerializeField]
		private Image _image;
		[SerializeField]
		private float _max = 1f;

		private float _floatValue;

		public float max
		{
			get { return _max; }
			set
			{
				_max = value;
				UpdateImage();
			}
		}

		public float floatValue
		{
			get { return _floatValue; }
			set
			{
				_floatValue = value;
				UpdateImage();
			}
		}

		private void UpdateImage()
		{
			if (_image != null)
			{
				_image.fillAmount = _max > 0f ? Mathf.Clamp01(_floatValue / _max) : 0f;
			}
		}
	}
}
