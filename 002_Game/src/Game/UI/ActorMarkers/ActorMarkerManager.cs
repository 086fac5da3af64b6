/*
 * Keeps a pool of actor markers in step with the members of teams 0 and 1. Each added member takes
 * the first marker with no actor, and the array grows by one when none is free. The member is
 * tagged Enemy, Squad or Friend relative to the local match team. Removing a member, or the local
 * player changing when markers over the player are off, deactivates that member's marker.
 */
using System;
using Game.Actor;
using Game.Match;
using Game.Team;
using UnityEngine;

namespace Game.UI.ActorMarkers
{
	public class ActorMarkerManager : MonoBehaviour
	{
		#region Inspector

		[SerializeField] ActorMarker _actorMarkerPrefab;
		[SerializeField] bool _showMarkerOverPlayer;

		#endregion


		#region Fields

		/// <summary>
		/// Starts with 12 pre-instantiated markers. The array is exposed directly and may be
		/// replaced by a larger one when it grows.
		/// </summary>
		ActorMarker[] _actorMarkers = new ActorMarker[12];

		#endregion


		#region Properties

		public ActorMarker[] ActorMarkers
		{
			get
			{
				return _actorMarkers;
			}
		}

		#endregion


		#region Unity

		void Awake()
		{
			for (var i = 0; i < _actorMarkers.Length; ++i)
			{
				var marker = Instantiate(_actorMarkerPrefab, transform);
				marker.Visible = false;
				_actorMarkers[i] = marker;
			}
		}

		void Start()
		{
			// Only team indices 0 and 1 are tracked. Existing members are replayed through the add
			// handler, so members present before Start also get markers.
			for (var i = 0; i < 2; ++i)
			{
				var team = TeamManager.GetTeamWithIndex(i);
				team.memberAddedEvent += OnTeamMemberAdded;
				team.memberRemovedEvent += OnTeamMemberRemoved;
				foreach (var member in team.Members)
				{
					OnTeamMemberAdded(member, team);
				}
			}

			if (!_showMarkerOverPlayer)
			{
				PlayerActor.InstanceChangedEvent += OnPlayerActorChanged;
			}
		}

		void OnDestroy()
		{
			for (var i = 0; i < 2; ++i)
			{
				var team = TeamManager.GetTeamWithIndex(i);
				team.memberAddedEvent -= OnTeamMemberAdded;
				team.memberRemovedEvent -= OnTeamMemberRemoved;
			}
			PlayerActor.InstanceChangedEvent -= OnPlayerActorChanged;
		}

		#endregion


		#region Non-public methods

		void OnTeamMemberAdded(ITeamMember member, Team.Team team)
		{
			// With the option off, the local player never takes a marker slot.
			if (!_showMarkerOverPlayer && member == PlayerActor.instance)
			{
				return;
			}

			// A marker is free when its Actor is null. A newly grown marker is not hidden here,
			// but visibility is reset below.
			var marker = Array.Find(_actorMarkers, m => m.Actor == null);

			if (marker == null)
			{
				marker = Instantiate(_actorMarkerPrefab, transform);
				Array.Resize(ref _actorMarkers, _actorMarkers.Length + 1);
				_actorMarkers[_actorMarkers.Length - 1] = marker;
			}

			// Members of the local match team are Squad if they report being in my squad,
			// otherwise Friend. All other members are Enemy.
			var type = MarkerType.Enemy;
			if (team == Game.Match.Match.instance.team)
			{
				var squadMember = member as ISquadMember;
				if (squadMember != null && squadMember.IsInMySquad)
				{
					type = MarkerType.Squad;
				}
				else
				{
					type = MarkerType.Friend;
				}
			}

			marker.Visible = false;
			marker.SetActor(member as IActor, type);
		}

		void OnTeamMemberRemoved(ITeamMember member,
			int index,
			Team.Team team,
			Damage.DamageInfo damageInfo)
		{
			var marker = Array.Find(_actorMarkers, m => m.Actor == member);
			if (marker == null)
			{
				return;
			}

			marker.Visible = false;
			marker.Deactivate();
		}

		/// <summary>
		/// Releases the marker of the new local player, so it is not drawn over itself. No damage
		/// info is passed.
		/// </summary>
		void OnPlayerActorChanged(IActor player)
		{
			var member = player as ITeamMember;

			if (member == null)
			{
				return;
			}

			OnTeamMemberRemoved(member, member.Index, member.Team, null);
		}
		#endregion
	}
}
