using System.Collections.Generic;
using Game.Actor;
using Game.Mail;
using Game.Team;
using UnityEngine;

namespace Game.Match
{
	/// <summary>
	/// A King of the Hill zone's capture: the members of a single team standing in the zone pull its
	/// pool toward their side (+1 for team 0, -1 for team 1) over the capture time; a zone whose pool
	/// reaches a side is that team's until the other team brings it back past zero. Both teams in the
	/// zone hold it where it is.
	/// </summary>
	public class KOHCaptureZoneController : ICaptureZoneController
	{
		private const float CapturingTime = 5f;

		private readonly int _id;
		private readonly int _localTeamIndex;
		private readonly CaptureZone _captureZone;
		private readonly List<ITeamMember> _members = new List<ITeamMember>();
		private float _captureValue;
		private bool _isCaptured;
		private ZoneState _state;

		public KOHCaptureZoneController(int id, CaptureZone captureZone, int localTeamIndex)
		{
			_id = id;
			_localTeamIndex = localTeamIndex;
			_captureZone = captureZone;
			_captureZone.controller = this;
			_captureZone.onActorEnter += OnActorEnter;
			_captureZone.onActorExit += OnActorExit;
		}

		public ZoneState State
		{
			get { return _state; }
		}

		public int Id
		{
			get { return _id; }
		}

		public string Name
		{
			get { return _captureZone.name; }
		}

		public float CaptureValue
		{
			get { return _captureValue; }
		}

		/// <summary>
		/// The zone's pool: -1 (team 1's) .. 0 (neutral) .. +1 (team 0's).
		/// </summary>
		public float PoolState
		{
			get { return _captureValue; }
		}

		public bool IsCaptured
		{
			get { return _isCaptured; }
		}

		public CaptureZone captureZone
		{
			get { return _captureZone; }
		}

		public bool IsActorInZone(IActor actor)
		{
			var member = actor as ITeamMember;
			return member != null && _members.Contains(member);
		}

		/// <summary>
		/// Takes a member out of the zone (killed, or left the match); false when it wasn't in.
		/// </summary>
		public bool RemoveActor(ITeamMember teamActor, Team.Team team)
		{
			return _members.Remove(teamActor);
		}

		public void Destroy()
		{
			_captureZone.onActorEnter -= OnActorEnter;
			_captureZone.onActorExit -= OnActorExit;
			_members.Clear();
		}

		/// <summary>
		/// The owning team's index, -1 while the zone is nobody's.
		/// </summary>
		public int GetTeamOwnerId()
		{
			if (!_isCaptured)
			{
				return -1;
			}
			return _captureValue > 0 ? 0 : 1;
		}

		public void Update(float dt)
		{
			int first = 0, second = 0;
			for (var i = 0; i < _members.Count; i++)
			{
				var team = _members[i].Team;
				if (team == null)
				{
					continue;
				}
				first += team.index == 0 ? 1 : 0;
				second += team.index == 1 ? 1 : 0;
			}

			// Only a zone held by a single team moves.
			var direction = (first > 0 && second == 0) ? 1f : (second > 0 && first == 0) ? -1f : 0f;
			if (direction == 0f || (_isCaptured && Mathf.Sign(_captureValue) == direction && Mathf.Abs(_captureValue) >= 1f))
			{
				_state = _isCaptured ? ZoneState.Captured : ZoneState.Neutral;
				return;
			}

			var value = Mathf.Clamp(_captureValue + direction * dt / CapturingTime, -1f, 1f);
			var captured = _isCaptured;
			if (captured && value * _captureValue <= 0f)
			{
				// Brought back past zero: the zone is nobody's again.
				captured = false;
			}
			if (Mathf.Abs(value) >= 1f)
			{
				captured = true;
			}
			SetState(value, captured);
			_state = captured && Mathf.Abs(value) >= 1f ? ZoneState.Captured : ZoneState.Capturing;
		}

		/// <summary>
		/// Sets the pool and the captured flag together (the master's tick, or its state sent to the others).
		/// </summary>
		public void SetState(float captureVal, bool captured)
		{
			if (_captureValue == captureVal && _isCaptured == captured)
			{
				return;
			}
			_captureValue = captureVal;
			_isCaptured = captured;
			var owner = GetTeamOwnerId();
			_captureZone.state = owner < 0 ? CaptureZone.State.Neutral : owner == _localTeamIndex ? CaptureZone.State.Owned : CaptureZone.State.Enemy;
			_state = captured ? ZoneState.Captured : ZoneState.Neutral;
			MailMessenger.AddMessageToInbox(new ZonePoolStateChangedMessage(this));
		}

		private void OnActorEnter(CaptureZone zone, IActor actor)
		{
			var member = actor as ITeamMember;
			if (member != null && !_members.Contains(member))
			{
				_members.Add(member);
			}
		}

		private void OnActorExit(CaptureZone zone, IActor actor)
		{
			var member = actor as ITeamMember;
			if (member != null)
			{
				_members.Remove(member);
			}
		}
	}
}
