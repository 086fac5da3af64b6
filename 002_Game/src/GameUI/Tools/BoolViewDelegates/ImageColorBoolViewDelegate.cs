/*
 * Shows a boolean by tinting an Image with either the true colour or the false colour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameUI.Tools.BoolViewDelegates
{
	public class ImageColorBoolViewDelegate : BoolViewDelegate
	{
		[SerializeField]
		private Image _image;

		[SerializeField]
		private Color _trueColor;
		
		[SerializeField]
		private Color _falseColor;
		
		public override void SetBool(bool value)
		{
			var color = value ? _trueColor : _falseColor;
			_image.color = color;
		}
	}
}
