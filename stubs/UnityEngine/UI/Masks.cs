// Stands in for Unity's Mask and RectMask2D: components that would clip their children; nothing is drawn, so nothing is clipped.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Mask : UIBehaviour
	{
	}

	public class RectMask2D : UIBehaviour
	{
	}
}
