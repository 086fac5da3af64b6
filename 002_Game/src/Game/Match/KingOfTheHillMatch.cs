using System;
using System.Collections;
using Game.Mail;
using UnityEngine;

namespace Game.Match
{
	/// <summary>
	/// King of the Hill: a team match in the deathmatch's room whose teams score by holding its capture
	/// zones; the first team to reach the target score wins. The master client runs the game's ticks.
	/// </summary>
	public class KingOfTheHillMatch : DMMatch, IKOHMatch
	{
		private const float TickPeriod = 0.5f;

		[SerializeField]
		private CaptureZone[] _captureZones;

		[SerializeField]
		private int _targetScores = 100;

		[SerializeField]
		private int _perPointRatio = 1;

		private KOHGame _kohGame;

		public event Action onForceUpdate;

		public override MatchType matchType
		{
			get { return MatchType.KingOfTheHill; }
		}

		/// <summary>
		/// The zones; unset when the match starts, the map scene's.
		/// </summary>
		public CaptureZone[] captureZones
		{
			get { return _captureZones; }
			set { _captureZones = value; }
		}

		public int KingOfTheHillTargetScores
		{
			get { return _targetScores; }
			set { _targetScores = value; }
		}

		public int winScoreValue
		{
			get { return _targetScores; }
		}

		public KOHGame kohGame
		{
			get { return _kohGame; }
		}

		public KOHGame KingOfTheHillModel
		{
			get { return _kohGame; }
		}

		protected override void MatchStarted()
		{
			if (_captureZones == null)
			{
				_captureZones = FindObjectsOfType<CaptureZone>();
			}
			_kohGame = new KOHGame(_captureZones, team.index, _targetScores, _perPointRatio);
			base.MatchStarted();
			MailMessenger.AddMessageToInbox(new KingOfTheHillMatchConnectedMessage());
			if (onForceUpdate != null)
			{
				onForceUpdate();
			}
			if (PhotonNetwork.isMasterClient)
			{
				StartCoroutine(UpdateCoroutine());
			}
		}

		protected override void MatchFinished(MatchState finishState)
		{
			StopAllCoroutines();
			base.MatchFinished(finishState);
			if (_kohGame != null)
			{
				_kohGame.Destroy();
			}
		}

		private IEnumerator UpdateCoroutine()
		{
			var period = new WaitForSeconds(TickPeriod);
			var previous = Time.time;
			while (true)
			{
				yield return period;
				var dt = Time.time - previous;
				previous = Time.time;
				_kohGame.Update(dt);

				var winner = _kohGame.winnerTeamIndex;
				if (winner >= 0)
				{
					MatchFinished(winner == team.index ? MatchState.Victory : MatchState.Defeat);
					yield break;
				}
			}
		}
	}
}
