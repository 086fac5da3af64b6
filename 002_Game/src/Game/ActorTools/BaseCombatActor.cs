using System;
using Game.Actor;
using Game.Team;
using Game.Weapon;
using Scripts.Utils;
using UnityEngine;

namespace Game.ActorTools
{
	/// <summary>
	/// An actor that fights: it stands in a team, others aim at its aim point, and it can hide
	/// from enemy sight (stealth); listeners hear each change.
	/// </summary>
	public class BaseCombatActor : Game.Actor.Actor, ITeamMember, IAimTarget
	{
		/// <summary>
		/// Where shots are aimed; the actor's own position when not set.
		/// </summary>
		[SerializeField]
		private Transform _aimPoint;

		private bool _stealth;

		private int _index = -1;

		public event Action<bool> StealthChanged;

		public event Action<IAimTarget> OnTargetStealthChanged;

		public event Action<Game.Team.Team, ITeamMember> TeamChangedEvent;

		public bool stealth
		{
			get { return _stealth; }
			set
			{
				if (_stealth == value)
				{
					return;
				}

				_stealth = value;
				StealthChanged.SafeInvoke(_stealth);
				OnTargetStealthChanged.SafeInvoke(this);
			}
		}

		public Game.Team.Team Team { get; private set; }

		/// <summary>
		/// The slot in its team; -1 while in no team.
		/// </summary>
		public int Index
		{
			get { return _index; }
			set { _index = value; }
		}

		public void SetTeam(Game.Team.Team team)
		{
			Team = team;
			TeamChangedEvent.SafeInvoke(team, this);
		}

		public Vector3 AimPoint
		{
			get { return _aimPoint != null ? _aimPoint.position : position; }
		}

		/// <summary>
		/// A hidden actor can be aimed at only by its own team (and by itself).
		/// </summary>
		public bool CanBeAimed(IActor shooter)
		{
			if (!_stealth || ReferenceEquals(shooter, this))
			{
				return true;
			}

			var teamMember = shooter as ITeamMember;
			return teamMember != null && Team != null && teamMember.Team == Team;
		}
	}
}
