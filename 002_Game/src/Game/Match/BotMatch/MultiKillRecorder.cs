/*
 * Keeps each killer's last kill time and streak count. A kill that lands within the window the
 * provider gives for the current count extends the streak, and any other kill restarts it at 1. An
 * actor's entry is dropped when that actor is destroyed.
 */
using System.Collections.Generic;
using Game.Actor;
using JetBrains.Annotations;

namespace Game.Match.BotMatch
{
	public sealed class MultiKillRecorder
	{
		[NotNull]
		private readonly IKillTimeProvider _killTimeProvider;

		[NotNull]
		private readonly Dictionary<IActor, KillData> _killerStore = new Dictionary<IActor, KillData>();

		public MultiKillRecorder([NotNull] IKillTimeProvider killTimeProvider)
		{
			_killTimeProvider = killTimeProvider;
		}

		public void RobotDestroyed(IActor victim)
		{
			if (_killerStore.ContainsKey(victim))
			{
				_killerStore.Remove(victim);
			}
		}

		public void RegisterKill(IActor killer, int killTime)
		{
			bool killerIsNew = !_killerStore.ContainsKey(killer);
			if (killerIsNew)
			{
				_killerStore.Add(killer, new KillData(killTime, 1));
				return;
			}
			KillData prevKillData = _killerStore[killer];
			// With the defaults, a first kill at 10000 stores count 1. A kill at 70000 falls
			// within 10000 + 80000, so the count becomes 2 and the next deadline is 70000 + 60000.
			if (IsKillInTimeout(prevKillData, killTime))
			{
				short killStreak = (short)(prevKillData.TimeoutIndex + 1);
				_killerStore[killer] = new KillData(killTime, killStreak);
			}
			else
			{
				_killerStore[killer] = new KillData(killTime, 1);
			}
		}

		public short GetStreakSize(IActor actor)
		{
			KillData killData;
			if (_killerStore.TryGetValue(actor, out killData))
			{
				return killData.TimeoutIndex;
			}
			// Unknown actors report 1 here, and GetTimeForKill also returns 1 for them.
			return 1;
		}

		public int GetTimeForKill(IActor actor)
		{
			KillData killData;
			if (_killerStore.TryGetValue(actor, out killData))
			{
				return _killTimeProvider.GetTimeForNextKill(killData.TimeoutIndex);
			}
			return 1;
		}

		private bool IsKillInTimeout(KillData prevKillData, int killTime)
		{
			int killTimeout = prevKillData.KillTime + _killTimeProvider.GetTimeForNextKill(prevKillData.TimeoutIndex);
			return killTimeout >= killTime;
		}
	}
}
