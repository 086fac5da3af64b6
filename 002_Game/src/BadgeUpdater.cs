/*
 * Caches quest, lab and clan badge counts from the server and raises a per-badge event on every
 * assignment. UpdateBadges sends a request only from the garage, loading or clan screen, and only
 * while no request is in flight and no retry is pending. A success on the garage or clan screen
 * applies the counts and cancels retries; a failure schedules a delayed retry under the "system"
 * type. Opening the garage, reported by mail, starts an immediate "force" update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Battle;
using ClientCommon.DataStructures;
using Game;
using Game.Mail;
using BattleMechs.Client.Message;
using GameUI;

public class BadgeUpdater : MonoBehaviour, IMailSubscriber<ScreenChangedMessage>
{
    private static BadgeUpdater _instance;
    /// <summary>
    /// Created lazily and only while CoreGameUI is present, otherwise null; Init runs here so the
    /// "system" list exists before HasScheduledUpdates reads it.
    /// </summary>
    public static BadgeUpdater Instance
    {
        get
        {
            if (_instance == null && GameUI.CoreGameUI.IsPresent)
            {
                _instance = new GameObject("BadgeUpdater").AddComponent<BadgeUpdater>();
                _instance.Init();
            }
            return _instance;
        }
    }
    
    private bool _updateInProgress;
    private Repeater _repeater = new Repeater();
    private string SystemUpdateType = "system";
    /// <summary>
    /// Coroutine handles per update type; finished ones stay listed until StopSheduledUpdatesOfType
    /// empties the list.
    /// </summary>
    private Dictionary<string, List<Coroutine>> _sheduledUpdates = new Dictionary<string, List<Coroutine>>();

    /// <summary>
    /// -1 until the first applied response; the setter fires the event even when the value is
    /// unchanged, as do LabBadge and ClanBadge.
    /// </summary>
    private int _cachedQuestBadge = -1;
    public int QuestBadge
    {
		get { return _cachedQuestBadge; }
		set
		{
			_cachedQuestBadge = value;
			if (onQuestBadgeUpdate != null)
				onQuestBadgeUpdate(_cachedQuestBadge);
		}
	}
	public event Action<int> onQuestBadgeUpdate;

	private int _cachedLabBadge = -1;
    public int LabBadge
    {
		get { return _cachedLabBadge; }
		set
		{
			_cachedLabBadge = value;
			if (onLabBadgeUpdate != null)
				onLabBadgeUpdate(_cachedLabBadge);
		}
	}
	public event Action<int> onLabBadgeUpdate;

	private int _cachedClanBadge = -1;
    public int ClanBadge
    {
		get { return _cachedClanBadge; }
		set
		{ 
			_cachedClanBadge = value;
			if (onClanBadgeUpdate != null)
				onClanBadgeUpdate(_cachedClanBadge);
		}
	}
    public event Action<int> onClanBadgeUpdate;

    /// <summary>
    /// Stays true after a retry has fired, until a success on the garage or clan screen clears the
    /// "system" list.
    /// </summary>
    public bool HasScheduledUpdates => _sheduledUpdates[SystemUpdateType].Count > 0;

    public void Init()
    {
        if (_sheduledUpdates == null)
        {
            _sheduledUpdates = new Dictionary<string, List<Coroutine>>();
        }
        if (!_sheduledUpdates.ContainsKey(SystemUpdateType))
        {
            _sheduledUpdates.Add(SystemUpdateType, new List<Coroutine>());
        }
    }

    public void UpdateBadges()
    {
        if (CoreGameUI.UIRoot.ScreensManager == null)
            return;

        if (_updateInProgress || HasScheduledUpdates)
            return;

        UIScreen scr = CoreGameUI.UIRoot.ScreensManager.currentScreen;

        // LoadingScreen may send, but BadgeSuccess applies results only on the garage or clan
        // screen.
        if (scr is GarageScreen || scr is LoadingScreen || scr is ClanScreen)
        {
			SendRequestForBadgeUpdate();
        }
    }
    

    private void SendRequestForBadgeUpdate()
    {
        _updateInProgress = true;
        
        RestApiClient.CommonResource.Badge(
            Quests.LastModificationViewed,
            ClanController.LastModificationViewed,
            BadgeSuccess,
             BadgeFailure);
    }

    protected void BadgeSuccess(BadgeResponseMessage res) 
    {
        _updateInProgress = false;

        UIScreen scr = CoreGameUI.UIRoot.ScreensManager.currentScreen;

        // On any other screen the response is dropped, though the in-progress flag is already
        // cleared.
        if (scr is GarageScreen || scr is ClanScreen)
        {
			Quests.apply(res);

            LabBadge = res.labBadge;
            ClanBadge = res.clanBadge;
            QuestBadge = res.questBadge;

            _repeater.Reset();
            StopSheduledUpdatesOfType(SystemUpdateType);
        }
    }

    protected void BadgeFailure(int status, BattleMechs.Client.Message.ResponseError code, ErrorMessage message)
    {
        _updateInProgress = false;
        // The pending entry keeps UpdateBadges idle until a success clears it.
        SheduleBadgeUpdate(_repeater.NextTimeout(), SystemUpdateType);
    }

    public void StopSheduledUpdatesOfType(string sheduledType)
    {
        if (_sheduledUpdates != null && _sheduledUpdates.ContainsKey(sheduledType))
        {
            _sheduledUpdates[sheduledType].ForEach((Coroutine l) => StopCoroutine(l));
            _sheduledUpdates[sheduledType].Clear();
        }
    }

    public void SheduleBadgeUpdate(float sheduledTime, string sheduledType)
    {
        // Zero is allowed, as MailReceived uses it; the request still goes out from the coroutine,
        // not inside this call.
        if (sheduledTime < 0)
        {
            throw new InvalidOperationException();
        }

        if (_sheduledUpdates == null)
        {
            _sheduledUpdates = new Dictionary<string, List<Coroutine>>();
        }
        if (!_sheduledUpdates.ContainsKey(sheduledType))
        {
            _sheduledUpdates[sheduledType] = new List<Coroutine>();
        }

        _sheduledUpdates[sheduledType].Add(StartCoroutine(BadgeUpdateCoroutine(sheduledTime)));
    }

    /// <summary>
    /// Sends without the in-progress and pending checks that UpdateBadges applies.
    /// </summary>
    private IEnumerator BadgeUpdateCoroutine(float sheduledTime)
    {
        yield return new WaitForSeconds(sheduledTime);
        SendRequestForBadgeUpdate();
    }

    #region IMailSubscriber<ScreenChangesMessage>

    public void MailReceived(ScreenChangedMessage message)
    {
        if (message.NewScreen is GarageScreen)
        {
            // The "force" type is not cleared by BadgeSuccess, which stops only "system" retries.
            SheduleBadgeUpdate(0, "force");
        }
    }

    private void Awake()
    {
        MailMessenger.Subscribe(this);
    }

    private void OnDestroy()
    {
        MailMessenger.Unsubscribe(this);
        onLabBadgeUpdate = null;
        onQuestBadgeUpdate = null;
        onClanBadgeUpdate = null;
        _sheduledUpdates = null;
    }

    #endregion
}
