using Solvovel.App.Components.Links.Common;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.Chest.Widgets
{
	/// <summary>
	/// A progress bar: the fill shows where the value lies between min and max, and the text
	/// reads "value/max".
	/// </summary>
	public class ProgressBarWidget : MonoBehaviour
	{
		[SerializeField]
		private Image _fill;

		[SerializeField]
		private Text _text;

		/// <summary>
		/// A range with max not above min shows as full.
		/// </summary>
		public void SetValue(float min, float value, float max)
		{
			if (_fill != null)
				_fill.fillAmount = max > min ? Mathf.Clamp01((value - min) / (max - min)) : 1f;
		}

		public void SetText(float value, float max)
		{
			_text.TrySetText(value + "/" + max);
		}
	}
}
