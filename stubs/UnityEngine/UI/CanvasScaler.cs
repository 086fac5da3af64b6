// Stands in for Unity's CanvasScaler: keeps the canvas's scale factor.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class CanvasScaler : UIBehaviour
	{
		[SerializeField]
		private float _scaleFactor = 1f;

		public float scaleFactor
		{
			get { return _scaleFactor; }
			set { _scaleFactor = value; }
		}
	}
}
