/*
 * Keeps the quest and clan badge counts and refreshes them from the server through BadgeRequest.
 * Refreshes are scheduled as update points sorted by due time on a seconds counter. A coroutine
 * advances the counter once a second and sends a request for each due point, and it stops once no
 * points remain. Resuming the app, clan promotion or acceptance, and the hangar becoming ready
 * also trigger refreshes. Only one request runs at a time, and each count change posts a
 * BadgeUpdatedMessage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Battlemechs.Messages;
using Game.Mail;
using Game.Requests;
using Game.Core;
using BattleMechs.Client.Message;
using BattleMechs.ClientServices.Api;
using BattleMechs.ClusterClient;
using BattleMechs.ClusterClient.Interface;
using Solvovel.Client.RestApi;
using UnityEngine;

namespace Game.Core
{

public class BadgesUpdateService : PausableController,
                                   IMailSubscriber<ClanNotificationReceived>,
                                   IMailSubscriber<HangarClientStateChanged>
{
	#region QuestBadge

	/// <summary>
	/// Quest badge count.
	/// </summary>
	private int _questBadge;
	public int questBadge
	{
		get
		{
			return _questBadge;
		}

		// Posts a message only when the value changes, so an unchanged response stays silent.
		private set
		{
			if (_questBadge != value)
			{
				_questBadge = value;
				MailMessenger.AddMessageToInbox(new BadgeUpdatedMessage(BadgeID.Quest, _questBadge));
			}
		}
	}

	#endregion

	#region ClanBadge

	/// <summary>
	/// Clan badge count.
	/// </summary>
	private int _clanBadge;
	public int ClanBadge
	{
		get
		{
			return _clanBadge;
		}

		set
		{
			if (_clanBadge != value)
			{
				_clanBadge = value;
				MailMessenger.AddMessageToInbox(new BadgeUpdatedMessage(BadgeID.Clan, _clanBadge));
			}
		}
	}

	#endregion

	#region Badges updating

	private Coroutine _badgesUpdatingHandle;
	private BadgeRequest _badgeRequest;
	private float _elapsedTime;

	/// <summary>
	/// Sorted ascending by absolute due time on the _elapsedTime counter. It exists only between
	/// Begin and End, so AddUpdatePoint outside that window throws.
	/// </summary>
	private List<UpdatePoint> _updatePoints;
	
	struct UpdatePoint
	{
		public string tag;
		public float time;
	}

	public override void Begin()
	{
		base.Begin();
		
		_updatePoints = new List<UpdatePoint>();

		MailMessenger.Subscribe<ClanNotificationReceived>(this);
		MailMessenger.Subscribe<HangarClientStateChanged>(this);
	}

	public override void End()
	{
		// The coroutine stops first, so it cannot start a new request after the current one is
		// stopped below.
		if (badgesUpdatingLaunched)
		{
			FinishBadgesUpdating();
		}

		Request.Stop(ref _badgeRequest);

		MailMessenger.Unsubscribe<ClanNotificationReceived>(this);
		MailMessenger.Unsubscribe<HangarClientStateChanged>(this);

		_updatePoints.Clear();
		_updatePoints = null;

		base.End();
	}

	/// <summary>
	/// Only resuming the app triggers a refresh; pausing does nothing.
	/// </summary>
	public override void MailReceived(AppPauseMessage message)
	{
		if (!message.Pause)
		{
			DoRequest();
		}
	}
	
	public void MailReceived(ClanNotificationReceived message)
	{
		switch (message.NotificationType)
		{
			// Only these two notifications trigger a refresh, since both change the player's clan
			// membership.
			case ClanNotificationType.PromotedToMember:
			case ClanNotificationType.ApplicationAccepted:
				DoRequest();
				break;
		}
	}

	public void MailReceived(HangarClientStateChanged message)
	{
		if (message.State == HangarClientState.READY)
		{
			Update();
		}
	}
	
	public int GetCountByBadgeId(BadgeID badgeId)
	{
		switch (badgeId)
		{
			case BadgeID.Quest:
				return questBadge;
			case BadgeID.Clan:
				return ClanBadge;

			default:
				// Ids other than Quest and Clan report 0.
				return 0;
		}
	}

	/// <summary>
	/// The delay is relative to now. For example, with _elapsedTime at 3, a time of 5 becomes due
	/// at 8 and goes in front of the first point due at 8 or later. Negative delays are ignored.
	/// </summary>
	public void AddUpdatePoint(float time, string tag)
	{
		if (time < 0) {
			return;
		}

		time += _elapsedTime;

		var index = _updatePoints.FindIndex(updatePoint => updatePoint.time >= time);
		if (index == -1)
		{
			index = _updatePoints.Count;
		}

		_updatePoints.Insert(index, new UpdatePoint{ time = time, tag = tag });

		if (!badgesUpdatingLaunched)
		{
			LaunchBadgesUpdating();
		}
	}

	public void RemoveUpdatePoints(string tag)
	{
		_updatePoints.RemoveAll(updatePoint => updatePoint.tag == tag);
	}

	public void Update()
	{
		// A zero delay becomes due at the coroutine's next one-second tick, not immediately.
		AddUpdatePoint(0, "sysreq");
	}

	private IEnumerator BadgesUpdating()
	{
		var oneSecondWait = new WaitForSeconds(1);
		while (_updatePoints.Count != 0)
		{
			yield return oneSecondWait;
			++_elapsedTime;

			// Every due point calls DoRequest. While a request is running, though, the extra calls
			// return early, so points due together yield a single request.
			while (_updatePoints.Count != 0 && _updatePoints[0].time <= _elapsedTime)
			{
				DoRequest();
				_updatePoints.RemoveAt(0);
			}
		}

		// Resetting the counter restarts the timeline, so the next AddUpdatePoint measures from
		// zero.
		_badgesUpdatingHandle = null;
		_elapsedTime = 0;
	}

	private bool badgesUpdatingLaunched
	{
		get
		{
			return _badgesUpdatingHandle != null;
		}
	}

	private void LaunchBadgesUpdating()
	{
		_badgesUpdatingHandle = ApplicationContext.CoroutineRunner.Start(BadgesUpdating());
	}

	private void FinishBadgesUpdating()
	{
		ApplicationContext.CoroutineRunner.Stop(_badgesUpdatingHandle);
		_badgesUpdatingHandle = null;
		_elapsedTime = 0;
	}

	#endregion

	#region Requests

	/// <summary>
	/// Asks the counts now, dropping a request in flight.
	/// </summary>
	public void ForceUpdate()
	{
		DoRequest(true);
	}

	private void DoRequest(bool forced = false)
	{
		// A non-forced call never interrupts a running request; a forced one stops it and starts
		// over.
		if (_badgeRequest != null)
		{
			if (forced)
			{
				_badgeRequest.Stop();
				_badgeRequest = null;
			}
			else
			{
				return;
			}
		}

		_badgeRequest = new BadgeRequest(OnBadgeSuccess);
		_badgeRequest.Start();

		// If the request is already closed when Start returns, the field is cleared so later calls
		// are not blocked.
		if (_badgeRequest.IsClosed())
		{
			_badgeRequest = null;
		}
	}

	private void OnBadgeSuccess(BadgeRequest sender)
	{
		// Clearing the field first lets the next DoRequest start a new request.
		_badgeRequest = null;

		BadgeResponseMessage response = sender.Response;
		questBadge = response.questBadge;
		ClanBadge = response.clanBadge;
	}

	#endregion

}

}
