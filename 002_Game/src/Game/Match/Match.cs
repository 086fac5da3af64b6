using System;
using UnityEngine;

namespace Game.Match
{
	/// <summary>
	/// The match behaviour of a battle scene; the one that started last is Match.instance.
	/// Subclasses decide when the match starts (MatchStarted) and how it ends (MatchFinished).
	/// </summary>
	public abstract class Match : MonoBehaviour, IMatch
	{
		/// <summary>
		/// Each preset is an object whose children are its spawn points.
		/// </summary>
		[SerializeField]
		private Transform[] _spawnPointPresets;

		public static Match instance { get; private set; }

		public abstract MatchType matchType { get; }

		public MatchState matchState { get; private set; }

		public Team.Team team { get; set; }

		/// <summary>
		/// True in a match whose server computes the damage; then a silent player's mech stays
		/// in its team.
		/// </summary>
		public bool DamageCalculatedOnServer { get; protected set; }

		/// <summary>
		/// Whether a module short of charge may be activated for gold in this match (the server's
		/// switch; off until the server has sent it).
		/// </summary>
		public bool ModulesActivateForHardEnabled
		{
			get { return global::Player.serverCustomParamsData != null && global::Player.serverCustomParamsData.ModulesActivateForHardEnabled; }
		}

		public event Action MatchStartedEvent;

		public event Action<MatchState, MatchState> MatchFinishedEvent;

		protected virtual void Start()
		{
			instance = this;
		}

		protected virtual void OnDestroy()
		{
			if (instance == this)
			{
				instance = null;
			}
		}

		protected virtual void MatchStarted()
		{
			matchState = MatchState.InProgress;
			if (MatchStartedEvent != null)
			{
				MatchStartedEvent();
			}
		}

		protected virtual void MatchFinished(MatchState finishState)
		{
			var previousState = matchState;
			matchState = finishState;
			if (MatchFinishedEvent != null)
			{
				MatchFinishedEvent(finishState, previousState);
			}
		}

		/// <summary>
		/// The spawn points of a preset, or null when there is no such preset.
		/// </summary>
		protected Transform[] GetSpawnPoints(int presetIndex)
		{
			if (_spawnPointPresets == null || presetIndex < 0 || presetIndex >= _spawnPointPresets.Length)
			{
				return null;
			}

			var preset = _spawnPointPresets[presetIndex];
			var points = new Transform[preset.childCount];
			for (int i = 0; i < points.Length; i++)
			{
				points[i] = preset.GetChild(i);
			}

			return points;
		}
	}
}
