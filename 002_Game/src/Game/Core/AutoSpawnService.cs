/*
 * Runs an auto-spawn countdown in free-for-all matches when a positive autospawn delay is
 * configured. Begin waits for the match to start, or handles the start at once if it has already
 * started. From then on, actor changes drive the countdown: losing the actor chooses a mech and
 * starts the timer, and getting an actor stops it. When the timer ends and the match is connected,
 * it posts AutoSpawnCountdownFinished with the chosen index. Each start, stop and preset change
 * posts AutoSpawnTimeChanged so listeners can show the end time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Client.Utils;
using Game.Actor;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using Game.Core.MailMessages;
using Game.Match.DesktopMatch.Assets.Scripts.Client.Code.Mail;
using Game.Mail;
using Scripts.Utils;

namespace Game.Core
{
	public class AutoSpawnService : Service, IMailSubscriber<PresetChangedMailMessage>
	{
		/// <summary>
		/// Set only in free-for-all; while null, every candidate search returns -1.
		/// </summary>
		private List<MechDataWrapper> _mechs;
		/// <summary>
		/// -1 means there is no mech to spawn; HaveMechToAutoSpawn tests this.
		/// </summary>
		private int _nextMechIndex;
		private Coroutine _coroutine;
		/// <summary>
		/// Server-time milliseconds when the countdown ends, or -1 when no countdown is running.
		/// </summary>
		private long _autospawnAt;
		
		public void SetMechList(List<MechDataWrapper> mechs)
		{
			if (IsFreeForAll)
			{
				_mechs = mechs;
			}
		}

		public bool HaveMechToAutoSpawn
		{
			get { return _nextMechIndex >= 0; }
		}

		private bool IsFreeForAll
		{
			get { return Game.Match.Match.instance is FreeForAllMatch; }
		}
		
		private bool AutoSpawnIsAllowed
		{
			get { return AutoSpawnDelay > 0 && IsFreeForAll; }
		}
		
		private int AutoSpawnDelay
		{
			// -1 when params are missing. A delay of zero or less makes AutoSpawnIsAllowed false,
			// so the whole service stays idle.
			get { return Player.CustomParamsData == null ? -1 : Player.CustomParamsData.AutospawnDurationSec; }
		}

		private bool AutoResurrectionIsAllowed
		{
			get { return AutoSpawnIsAllowed && Player.CustomParamsData.AutospawnForResurrectionTokens; }
		}

		public override void Begin()
		{
			if (!AutoSpawnIsAllowed)
			{
				return;
			}
			
			// An Undefined state means the match has not started yet, so the handler is deferred
			// to the start event.
			if (global::Game.Match.Match.instance.matchState == Game.Match.MatchState.Undefined)
			{
				global::Game.Match.Match.instance.MatchStartedEvent += OnMatchStarted;
			}
			else
			{
				OnMatchStarted();
			}
			
			global::Game.Match.Match.instance.MatchFinishedEvent += OnMatchFinished;
		}

		public override void End()
		{
			PlayerActor.InstanceChangedEvent -= OnActorChanged;
			if (global::Game.Match.Match.instance != null)
			{
				global::Game.Match.Match.instance.MatchStartedEvent -= OnMatchStarted;
				global::Game.Match.Match.instance.MatchFinishedEvent -= OnMatchFinished;
			}
			MailMessenger.Unsubscribe<PresetChangedMailMessage>(this);
			_coroutine.May(x => ApplicationContext.CoroutineRunner.Stop(x));
		}

		private void OnMatchStarted()
		{
			PlayerActor.InstanceChangedEvent += OnActorChanged;
			MailMessenger.Subscribe<PresetChangedMailMessage>(this);
			_nextMechIndex = MatchContext.MatchPresetsService.GetFirstNonEmptySlot();
			if (PlayerActor.instance == null)
			{
				StartSpawnCoroutine();
			}
		}

		private void OnMatchFinished(Game.Match.MatchState state1, Game.Match.MatchState state2)
		{
			StopSpawnCoroutine();
		}

		
#region SPAWN COROUTINE

		private void StartSpawnCoroutine()
		{
			// Only one countdown runs at a time; calling this again while one runs does not
			// restart the timer.
			if (_coroutine != null)
			{
				return;
			}
		
			_coroutine = ApplicationContext.CoroutineRunner.Start(AutoSpawnCoroutine());
			MailMessenger.AddMessageToInbox(new AutoSpawnTimeChanged(_nextMechIndex, _autospawnAt));
		}
		
		private void StopSpawnCoroutine()
		{
			_coroutine.May(x => ApplicationContext.CoroutineRunner.Stop(x));
			_coroutine = null;
			_autospawnAt = -1;
			MailMessenger.AddMessageToInbox(new AutoSpawnTimeChanged(-1, _autospawnAt));
		}
		
		private IEnumerator AutoSpawnCoroutine()
		{
			// Server time is in milliseconds and the delay in seconds; e.g. now 1,000,000 with a
			// 10 s delay gives 1,010,000.
			_autospawnAt = (long) (ServerTimeUtils.currentServerTime + AutoSpawnDelay * 1000);
			yield return new WaitForSeconds(AutoSpawnDelay);
			if (HaveMechToAutoSpawn)
			{
				if (!global::Game.Match.Match.instance.MatchIsConnected())
				{
					// If the connection dropped during the countdown, posting waits for as long as
					// it takes to reconnect.
					yield return new WaitUntil(() => global::Game.Match.Match.instance.MatchIsConnected());
				}
		
				MailMessenger.AddMessageToInbox(new AutoSpawnCountdownFinished(_nextMechIndex));
			}

			_autospawnAt = -1;
		}
		
#endregion

		private void OnActorChanged(IActor actor)
		{
			// Having an actor cancels any countdown; losing it picks the next mech and starts the
			// timer only if one is found.
			if (PlayerActor.instance != null)
			{
				StopSpawnCoroutine();
				return;
			}

			_nextMechIndex = ChooseNextMech();
			if (_nextMechIndex >= 0)
			{
				StartSpawnCoroutine();
			}
		}

		
		
#region MECH CHOOSING

		/// <summary>
		/// A mech ready for action is preferred. Resurrection is tried only when allowed, enabled,
		/// and the player has tokens for that mech. Otherwise -1.
		/// </summary>
		public int ChooseNextMech()
		{
			if (!AutoSpawnIsAllowed)
			{
				return -1;
			}
			
			int spawnCandidate = CandidateToSpawn();
			if (spawnCandidate >= 0)
			{
				return spawnCandidate;
			}

			if (!AutoResurrectionIsAllowed || !MatchContext.ResurrectionService.IsEnabled)
			{
				return -1;
			}
			
			int resurrectionCandidate = CandidateToResurrection();
			if (resurrectionCandidate >= 0)
			{
				string mechId = _mechs[resurrectionCandidate].InventoryId;
				// Only the first resurrection candidate is checked; if it lacks tokens, no other
				// mech is tried.
				bool hasTokensToResurrect = MatchContext.ResurrectionService.HaveEnoughTokens(mechId);
				if (hasTokensToResurrect)
				{
					return resurrectionCandidate;
				}
			}
			
			return -1;
		}

		private int CandidateToSpawn()
		{
			return GetCandidateIndex(SpawnElementState.ReadyForAction);
		}

		private int CandidateToResurrection()
		{
			return GetCandidateIndex(SpawnElementState.ReadyForResurrection);
		}

		/// <summary>
		/// Returns the first index in list order whose slot has the given state, skipping entries
		/// with an empty inventory ID, or -1 if none match.
		/// </summary>
		private int GetCandidateIndex(SpawnElementState slotState)
		{
			if (_mechs == null)
			{
				return -1;
			}
			
			for (int i = 0, count = _mechs.Count; i < count; i++)
			{
				MechDataWrapper mech = _mechs[i];
				if (mech.InventoryId.IsNullOrEmpty())
				{
					continue;
				}

				if (SpawnPanelUtilities.GetSpawnElementStateByIndex(mech.SlotNumber) == slotState)
				{
					return i;
				}
			}

			return -1;
		}
		
#endregion

		/// <summary>
		/// Recomputes the index after a preset change and reposts the unchanged end time with it.
		/// </summary>
		public void MailReceived(PresetChangedMailMessage message)
		{
			_nextMechIndex = MatchContext.MatchPresetsService.GetFirstNonEmptySlot();
			MailMessenger.AddMessageToInbox(new AutoSpawnTimeChanged(_nextMechIndex, _autospawnAt));
		}
	}
}
