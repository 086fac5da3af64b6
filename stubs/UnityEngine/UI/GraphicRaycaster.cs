// Stands in for Unity's GraphicRaycaster: the canvas's raycaster; graphics aren't laid out, so a pointer hits none.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class GraphicRaycaster : BaseRaycaster
	{
		/// <summary>A screen-space canvas has no camera.</summary>
		public override Camera eventCamera
		{
			get { return null; }
		}

		/// <summary>Adds nothing: no graphic has a place on the screen to be hit at.</summary>
		public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
		{
		}
	}
}
