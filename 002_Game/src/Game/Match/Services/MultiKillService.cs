using System;
using Game.Actor;
using Game.Core;

namespace Game.Match.Services
{
	/// <summary>
	/// The match's kill streaks (MatchContext.MultiKillService): a kill reported with a streak of
	/// two or more is a multi-kill that the HUD announces (MultiKillView, BonusToken).
	/// </summary>
	public class MultiKillService : Service
	{
		/// <summary>
		/// The smallest streak that counts as a multi-kill.
		/// </summary>
		public const short MinStreak = 2;

		/// <summary>
		/// The largest streak with its own name; longer ones share it.
		/// </summary>
		public const short MaxNamedStreak = 5;

		private const string StreakLocKeyFormat = "combat/multikill/{0}";

		/// <summary>
		/// The killer, its streak and the tokens the kill gave.
		/// </summary>
		public event Action<IActor, short, short> OnMultiKillHappened;

		/// <summary>
		/// A kill by the attacker, with its streak as the recorder counted it.
		/// </summary>
		public void HandleKill(IActor attacker, HandleKillData data)
		{
			if (attacker == null || data.StreakSize < MinStreak)
			{
				return;
			}

			if (OnMultiKillHappened != null)
			{
				OnMultiKillHappened(attacker, data.StreakSize, data.TokensDelta);
			}
		}

		/// <summary>
		/// The localization key naming a streak: "combat/multikill/2" (double) up to the largest
		/// named one.
		/// </summary>
		public string GetLocKeyForStreak(short streakSize)
		{
			int named = Math.Max(MinStreak, Math.Min(MaxNamedStreak, (int)streakSize));
			return string.Format(StreakLocKeyFormat, named);
		}

		public override void End()
		{
			OnMultiKillHappened = null;
		}
	}
}
