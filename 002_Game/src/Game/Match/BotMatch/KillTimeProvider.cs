/*
 * Gives the window, in milliseconds, allowed before a killer's next kill for a given streak count.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Game.Match.BotMatch
{
	public sealed class KillTimeProvider : IKillTimeProvider
	{
		[NotNull]
		private readonly int[] _killTimeouts;

		public KillTimeProvider([NotNull] int[] killTimeouts)
		{
			killTimeouts = Check.ResetIfNull(killTimeouts, "killTimeouts", BotMultiKillManager.DefaultTimeouts);
			_killTimeouts = killTimeouts;
		}

		public int GetTimeForNextKill(int killStreakIndex)
		{
			// Counts past the array's end clamp to its last entry, e.g. 7 reads the fifth default.
			return _killTimeouts[Mathf.Clamp(killStreakIndex, 0, _killTimeouts.Length - 1)];
		}
	}
}
