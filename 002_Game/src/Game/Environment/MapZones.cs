/*
 * On Start, activates this zones root only when there is a match whose type overlaps
 * _matchTypeMask and which implements IMatchWithMapZones. It then hands _zones to that match's
 * zones controller. In every other case the object is deactivated.
 */
using Game.Match;
using UnityEngine;

namespace Game.Environment
{
	[AddComponentMenu("Game/Environment/Zones Root")]
	public class MapZones : MonoBehaviour
	{
		[SerializeField, Game.Utils.BitMask(typeof(MatchType))] private MatchType _matchTypeMask;
		[SerializeField] private MapZone[] _zones = new MapZone[0];

		private void Start()
		{
			var match = Match.Match.instance;
			// The mask enables zones when it shares any bit with the current match type.
			var enableZones = match != null && (_matchTypeMask & match.matchType) != 0;
			var mapZonesMatch = match as IMatchWithMapZones;
			enableZones = enableZones && mapZonesMatch != null;
			gameObject.SetActive(enableZones);
			if (enableZones)
			{
				mapZonesMatch.MapZonesController.AddZones(_zones);
			}
		}
	}
}
