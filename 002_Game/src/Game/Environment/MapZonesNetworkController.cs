using System.Collections.Generic;
using Game.Actor;
using Game.Common;
using UnityEngine;

namespace Game.Environment
{
	/// <summary>
	/// Relays the local player's zone entries and exits to other clients over Photon. Zone events
	/// for any other actor are ignored. Each event becomes an RPC to PhotonTargets.Others carrying
	/// the zone id and whether the player is present. ResendActorPresence pushes the current state
	/// for every zone, and Destroy unsubscribes from the zones.
	/// </summary>
	public class MapZonesNetworkController : IMapZonesController
	{
		private PhotonView _photonView;
		private readonly List<MapZone> _zones = new List<MapZone>();

		public void SetPhotonView(PhotonView photonView)
		{
			_photonView = photonView;
		}

		void IMapZonesController.AddZones(MapZone[] zones)
		{
			_zones.AddRange(zones);
			for (var i = 0; i < zones.Length; i++)
			{
				zones[i].ActorEnter += OnActorEnter;
				zones[i].ActorExit += OnActorExit;
			}
		}

		private void OnActorEnter(MapZone zone, IActor actor)
		{
			SendZoneActorPresence(zone, actor, true);
		}

		private void OnActorExit(MapZone zone, IActor actor)
		{
			SendZoneActorPresence(zone, actor, false);
		}

		private void SendZoneActorPresence(MapZone zone, IActor actor, bool actorPresent)
		{
			// Nothing is sent until SetPhotonView has been given a non-null view.
			if (_photonView != null && actor == PlayerActor.instance)
			{
				_photonView.RPC("RemotePresenceInZoneChanged", PhotonTargets.Others, zone.Id, actorPresent);
			}
		}

		/// <summary>
		/// Sends one RPC per registered zone, with false for zones that do not contain the actor,
		/// so receivers get the full current state.
		/// </summary>
		public void ResendActorPresence(IActor actor)
		{
			for (var i = 0; i < _zones.Count; i++)
			{
				SendZoneActorPresence(_zones[i], actor, _zones[i].HasActor(actor));
			}
		}

		public void Destroy()
		{
			for (var i = 0; i < _zones.Count; i++)
			{
				_zones[i].ActorEnter -= OnActorEnter;
				_zones[i].ActorExit -= OnActorExit;
			}
		}
	}
}
