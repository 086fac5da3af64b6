/*
 * Deals periodic damage to actors inside map zones. AddZones subscribes to each zone's enter and
 * exit events. An entry adds the actor to that zone's set and starts ApplyDamage. An exit removes
 * the actor from the set, which ends the damage loop at its next check. OnDestroy unsubscribes
 * from all registered zones.
 */
using System.Collections;
using System.Collections.Generic;
using Game.Actor;
using Game.Common;
using Game.Damage;
using UnityEngine;

namespace Game.Environment
{
	public class MapZonesLocalController : MonoBehaviour, IMapZonesController
	{
		/// <summary>
		/// Zones are kept here only so OnDestroy can unsubscribe from them.
		/// </summary>
		private readonly List<MapZone> _zones = new List<MapZone>();
		private readonly Dictionary<MapZone, HashSet<IActor>> _affectedMap = new Dictionary<MapZone, HashSet<IActor>>();
		private readonly Dictionary<(MapZone, IActor), Coroutine> _damageLoops = new Dictionary<(MapZone, IActor), Coroutine>();

		void IMapZonesController.AddZones(MapZone[] zones)
		{
			_zones.AddRange(zones);
			for (var i = 0; i < zones.Length; i++)
			{
				zones[i].ActorEnter += OnActorEnter;
				zones[i].ActorExit += OnActorExit;
			}
		}

		private void OnDestroy()
		{
			for (var i = 0; i < _zones.Count; i++)
			{
				_zones[i].ActorEnter -= OnActorEnter;
				_zones[i].ActorExit -= OnActorExit;
			}
		}

		private void OnActorEnter(MapZone zone, IActor actor)
		{
			if (!_affectedMap.TryGetValue(zone, out var affected))
			{
				affected = new HashSet<IActor>();
				_affectedMap.Add(zone, affected);
			}

			affected.Add(actor);
			// One damage loop runs per actor and zone: an entry restarts it. It stops once the
			// actor is no longer in the zone's set.
			if (_damageLoops.TryGetValue((zone, actor), out var running) && running != null)
			{
				StopCoroutine(running);
			}
			_damageLoops[(zone, actor)] = StartCoroutine(ApplyDamage(zone, actor));
		}

		private void OnActorExit(MapZone zone, IActor actor)
		{
			if (_affectedMap.TryGetValue(zone, out var affected))
			{
				affected.Remove(actor);
			}
		}

		private IEnumerator ApplyDamage(MapZone zone, IActor actor)
		{
			// The set is fetched once. OnActorEnter always creates it before starting this
			// coroutine, so the indexer finds it.
			var affected = _affectedMap[zone];
			// Ten damage per tick, one tick per second, and the first tick hits at once. An actor
			// inside for 3.5 seconds is hit at 0, 1, 2 and 3 seconds, for 40 damage in total.
			var damageInfo = new DamageInfo(10f, actor, 0);
			var damageController = Iface.FindIface<IDamageController>(actor);
			if (damageController == null)
			{
				yield break;
			}

			while (affected.Contains(actor))
			{
				if (damageController.AffectHp(damageInfo) == DamageResult.Destructed)
				{
					// A destructed actor leaves the set here, so its loop ends.
					affected.Remove(actor);
					yield break;
				}

				yield return new WaitForSeconds(1f);
			}
		}
	}
}
