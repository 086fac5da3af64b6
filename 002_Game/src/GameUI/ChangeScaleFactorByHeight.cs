using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// Scales the UI root's canvas with the screen height, so the UI drawn for the reference
	/// height fills any screen.
	/// </summary>
	[RequireComponent(typeof(CanvasScaler))]
	public class ChangeScaleFactorByHeight : MonoBehaviour
	{
		[SerializeField]
		private float _referenceHeight = 640f;

		private int _height = -1;

		private void Update()
		{
			if (_height == Screen.height || _referenceHeight <= 0f)
				return;
			_height = Screen.height;
			GetComponent<CanvasScaler>().scaleFactor = _height / _referenceHeight;
		}
	}
}
