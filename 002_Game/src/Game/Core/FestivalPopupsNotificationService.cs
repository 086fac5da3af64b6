using System.Collections.Generic;
using Game.Inbox;
using GameUI;
using UnityEngine;

namespace Game.Core
{
	/// <summary>
	/// Decides which festival popup is due, once per festival and popup: the announcement while the
	/// festival is to come, the start while it runs, the warning in its last day and the finish once
	/// it is over. Due popups wait in Pending, oldest first, for the popup layer to show them; what
	/// was due is kept in PlayerPrefs. Nothing is due before the festivals are open to the player.
	/// </summary>
	public class FestivalPopupsNotificationService : Service
	{
		/// <summary>
		/// Seconds before the end from which the about-to-finish popup is due.
		/// </summary>
		private const float AboutToFinishSeconds = 24 * 60 * 60;

		private const string DueKey = "festival_popup_due_{0}_{1}";

		private readonly List<FestivalPopupNotification> _pending = new List<FestivalPopupNotification>();

		public IList<FestivalPopupNotification> Pending
		{
			get { return _pending; }
		}

		public void TryShowPopups()
		{
			var festivals = MenuContext.FestivalManager;
			if (festivals == null || !festivals.IsAvailable)
			{
				return;
			}

			var active = festivals.GetActiveFestival<AbstractFestival>();
			if (active != null)
			{
				MakeDue(active, active.EndCountdown() <= AboutToFinishSeconds ? FestivalPopupMode.AboutToFinish : FestivalPopupMode.Start);
				return;
			}

			var coming = festivals.GetFestival<AbstractFestival>();
			if (coming != null && !coming.IsExpired())
			{
				MakeDue(coming, FestivalPopupMode.AnnouncementFirst);
				return;
			}

			var finished = festivals.GetLastExpiredFestival<AbstractFestival>();
			if (finished != null)
			{
				MakeDue(finished, FestivalPopupMode.Finish);
			}
		}

		private void MakeDue(AbstractFestival festival, FestivalPopupMode mode)
		{
			var key = string.Format(DueKey, festival.Id, mode);
			if (PlayerPrefs.GetInt(key, 0) != 0)
			{
				return;
			}
			PlayerPrefs.SetInt(key, 1);
			_pending.Add(new FestivalPopupNotification(mode));
		}
	}
}
