/*
 * Exposes a serialized array of Tooltip components by index; an out-of-range index throws like the
 * array itself.
 */
using UnityEngine;

namespace Game.UI.MatchMaking.Tooltip
{
	public class TooltipContainer : MonoBehaviour
	{
		public Tooltip[] tooltips;

		public Tooltip this[int index]{ get { return tooltips[index]; } }
	}
}
