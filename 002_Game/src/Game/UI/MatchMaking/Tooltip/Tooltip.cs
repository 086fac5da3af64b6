using UnityEngine;

namespace Game.UI.MatchMaking.Tooltip
{
	/// <summary>
	/// A tooltip of the matchmaking screen, one of those its TooltipContainer holds.
	/// </summary>
	public class Tooltip : MonoBehaviour
	{
	}
}
