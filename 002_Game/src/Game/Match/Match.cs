using System;
using Game.Actor;
using Game.ActorTools;
using Game.Common;
using Game.Core;
using Game.Damage;
using Game.Resource;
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

		[SerializeField]
		private bool _remoteActorPhysicsControllerOn;

		public static Match instance { get; private set; }

		public abstract MatchType matchType { get; }

		public MatchState matchState { get; private set; }

		public Team.Team team { get; set; }

		/// <summary>
		/// The match prefab's switch: remote mechs far from the player drop their physics.
		/// </summary>
		public bool RemoteActorPhysicsControllerOn
		{
			get { return _remoteActorPhysicsControllerOn; }
		}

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

		/// <summary>
		/// Why the player left the match, once LeaveMatch has been called.
		/// </summary>
		public LeaveMatchReason? LeaveReason { get; private set; }

		/// <summary>
		/// The player's mechs that can still enter the match: those of the preset it fights with
		/// (MatchContext.MatchPresetsService) less those destroyed in this match.
		/// </summary>
		public int availableMechsCount
		{
			get
			{
				int presetMechs = MatchContext.MatchPresetsService != null ? MatchContext.MatchPresetsService.GetPresetMechs().Count : 0;
				return Math.Max(0, presetMechs - _playerMechsLost);
			}
		}

		private int _playerMechsLost;
		private IDamageController _playerDamage;

		public event Action MatchStartedEvent;

		public event Action<MatchState, MatchState> MatchFinishedEvent;

		protected virtual void Start()
		{
			instance = this;
			PlayerActor.InstanceChangedEvent += OnPlayerActorChanged;
			OnPlayerActorChanged(PlayerActor.instance);
		}

		protected virtual void OnDestroy()
		{
			PlayerActor.InstanceChangedEvent -= OnPlayerActorChanged;
			OnPlayerActorChanged(null);
			if (instance == this)
			{
				instance = null;
				// The match's actors go with its scene.
				PlayerActor.instance = null;
				Team.TeamManager.ClearTeams();
			}
		}

		/// <summary>
		/// Follows the player's current mech so that its destruction counts as a mech lost.
		/// </summary>
		private void OnPlayerActorChanged(IActor actor)
		{
			if (_playerDamage != null)
			{
				_playerDamage.DestructedEvent -= OnPlayerMechDestructed;
			}
			_playerDamage = actor != null ? Iface.FindIface<IDamageController>(actor) : null;
			if (_playerDamage != null)
			{
				_playerDamage.DestructedEvent += OnPlayerMechDestructed;
			}
		}

		private void OnPlayerMechDestructed(IDamageController damageController, DamageInfo damageInfo)
		{
			damageController.DestructedEvent -= OnPlayerMechDestructed;
			_playerDamage = null;
			_playerMechsLost++;
		}

		protected virtual void MatchStarted()
		{
			matchState = MatchState.InProgress;
			var network = this as INetworkMatch;
			Logger.MatchLogger.StartMatch(network != null ? network.MatchId : null, matchType, team != null ? team.index : 0);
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

			// A match ended with a result goes to the server, and the player to the menu, whose
			// post-combat screen waits for the server's result.
			if (finishState == MatchState.Victory || finishState == MatchState.Defeat || finishState == MatchState.Draw)
			{
				Logger.MatchLogger.SubmitResult(finishState);
				LeaveMatch("Menu", -1, LeaveMatchReason.match_finished);
			}
			else
			{
				// A match aborted has no result to show.
				Logger.MatchLogger.Clear();
			}
		}

		/// <summary>
		/// Leaves the match for a scene (by name, or by build index when no name is given): a match
		/// still running ends as aborted, the hangar's matchmaker goes back to idle, and the scene is loaded.
		/// </summary>
		public virtual void LeaveMatch(string sceneName, int sceneIndex, LeaveMatchReason reason)
		{
			LeaveReason = reason;
			if (matchState == MatchState.NotStarted || matchState == MatchState.InProgress)
			{
				MatchFinished(MatchState.Abort);
			}

			MatchMakingController.MatchLeft();
			ApplicationContext.LevelController.LoadScene(sceneName, sceneIndex, null, "LeaveMatch " + reason);
		}

		/// <summary>
		/// Removes the local player's actor from the match (NetActorDowntimeController, after too
		/// long a pause): its object is destroyed and the player has no actor.
		/// </summary>
		public void DestroyPlayerActor()
		{
			var actor = PlayerActor.instance;
			if (actor == null)
			{
				return;
			}

			PlayerActor.instance = null;
			if (actor.gameObject != null)
			{
				Destroy(actor.gameObject);
			}
		}

		/// <summary>
		/// Puts the player's mech of the match's preset (its index among GetPresetMechs) in at its
		/// team's spawn point and makes it the player's actor; null while the player has no mech
		/// left, or for an index or a mech type (ResourceProvider&lt;IActorResource&gt;) there isn't.
		/// </summary>
		public IActor SpawnPlayerMech(int mechIndex)
		{
			var mechs = MatchContext.MatchPresetsService != null ? MatchContext.MatchPresetsService.GetPresetMechs() : null;
			if (mechs == null || mechIndex < 0 || mechIndex >= mechs.Count || availableMechsCount == 0)
			{
				return null;
			}

			var mech = SpawnMech(mechs[mechIndex].itemId, team);
			if (mech == null)
			{
				return null;
			}
			mech.inventoryId = mechs[mechIndex].id;
			EquipmentFactory.EquipMechActor(mech, mechs[mechIndex]);
			PlayerActor.instance = mech;
			return mech;
		}

		/// <summary>
		/// A mech of the type, made from its prefab, put at the next spawn point of the team's
		/// preset (the preset whose index is the team's; the match's own place without one) and
		/// added to the team; null for a type without a prefab.
		/// </summary>
		protected Mech SpawnMech(string mechType, Team.Team mechTeam)
		{
			var provider = ResourceProvider<IActorResource>.instance;
			var mech = provider != null ? provider.Make(mechType) as Mech : null;
			if (mech == null)
			{
				Debug.LogWarning("Match: no mech prefab " + mechType);
				return null;
			}

			var points = GetSpawnPoints(mechTeam.index);
			var point = points != null && points.Length > 0 ? points[mechTeam.Members.Count % points.Length] : transform;
			mech.transform.position = point.position;
			mech.transform.rotation = point.rotation;
			mechTeam.Add(mech);
			return mech;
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
