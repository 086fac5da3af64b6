using System;

namespace Game.Match
{
	/// <summary>
	/// The King of the Hill game's model: its zones with their controllers and the two teams' scores.
	/// Each tick the zones move and every team scores for the zones it holds, more when it holds more
	/// than the other team, up to the win score.
	/// </summary>
	public class KOHGame
	{
		private readonly CaptureZone[] _captureZones;
		private readonly ICaptureZoneController[] _controllers;
		private readonly int[] _scores = new int[Team.TeamManager.TeamCount];
		private readonly int _winScore;
		private readonly int _perPointRatio;

		/// <summary>
		/// A team's index and its new score, for both teams on every tick.
		/// </summary>
		public event Action<int, int> TeamScoreChangedEvent;

		public KOHGame(CaptureZone[] captureZones, int localTeamIndex, int winScore, int perPointRatio)
		{
			_captureZones = captureZones ?? new CaptureZone[0];
			_winScore = winScore;
			_perPointRatio = perPointRatio;
			_controllers = new ICaptureZoneController[_captureZones.Length];
			for (var i = 0; i < _captureZones.Length; i++)
			{
				_controllers[i] = new KOHCaptureZoneController(i, _captureZones[i], localTeamIndex);
			}
		}

		public CaptureZone[] captureZones
		{
			get { return _captureZones; }
		}

		public ICaptureZoneController[] captureZoneControllers
		{
			get { return _controllers; }
		}

		public int GetScore(int teamIndex)
		{
			return _scores[teamIndex];
		}

		/// <summary>
		/// The team that reached the win score, -1 while none has.
		/// </summary>
		public int winnerTeamIndex
		{
			get
			{
				for (var i = 0; i < _scores.Length; i++)
				{
					if (_scores[i] >= _winScore)
					{
						return i;
					}
				}
				return -1;
			}
		}

		/// <summary>
		/// One tick of dt seconds: the zones, then the scores.
		/// </summary>
		public void Update(float dt)
		{
			var owned = new int[_scores.Length];
			for (var i = 0; i < _controllers.Length; i++)
			{
				_controllers[i].Update(dt);
				var owner = _controllers[i].GetTeamOwnerId();
				if (owner >= 0 && owner < owned.Length)
				{
					owned[owner]++;
				}
			}

			for (var team = 0; team < _scores.Length; team++)
			{
				var other = owned[(team + 1) % owned.Length];
				var gain = (int)(owned[team] * (Math.Max(0, owned[team] - other) + 1) * _perPointRatio * dt);
				_scores[team] = Math.Min(_scores[team] + gain, _winScore);
			}

			if (TeamScoreChangedEvent != null)
			{
				for (var team = 0; team < _scores.Length; team++)
				{
					TeamScoreChangedEvent(team, _scores[team]);
				}
			}
		}

		public void Destroy()
		{
			for (var i = 0; i < _controllers.Length; i++)
			{
				_controllers[i].Destroy();
			}
		}
	}
}
