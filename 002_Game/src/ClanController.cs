using System;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Players;
using Game.Core;
using Scripts.Utils;
using UnityEngine;

/// <summary>
/// Keeps the current player's clan (MyClanInstance) and tells listeners when it changes. The
/// running instance is reachable as Instance and as MenuContext.ClanController.
/// </summary>
public class ClanController : Service
{
	public static ClanController Instance { get; private set; }

	/// <summary>
	/// The server's clan rules, fetched once the player has loaded; null until they arrive.
	/// </summary>
	public static GetClanSettingsResponse ClanSettings { get; private set; }

	/// <summary>
	/// Raised when the clan rules have come (the hangar's clan button shows by them).
	/// </summary>
	public static event Action SettingsFetched;

	/// <summary>
	/// How many of the player's requests and invites one refresh asks for.
	/// </summary>
	public const int InvitesAndRequestsWindow = 50;

	private Holder _settingsHolder;

	/// <summary>
	/// Raised with (is a clan member, redraw) after the clan is applied.
	/// </summary>
	public event Action<bool, bool> OnMyClanUpdated;

	/// <summary>
	/// Null while the player is in no clan.
	/// </summary>
	public MyClan MyClanInstance { get; private set; }

	/// <summary>
	/// When the player's clan was taken as his (server time): ChatManager's clan chat starts there.
	/// </summary>
	public long ClanEntryTime { get; private set; }

	public bool IsClanMember
	{
		get { return MyClanInstance != null; }
	}

	/// <summary>
	/// True once the clan (or its absence) has been applied at least once.
	/// </summary>
	public bool IsInited { get; private set; }

	/// <summary>
	/// The player's own requests to clans and the clans' invites to the player, requests first,
	/// as of the last UpdateMyInvitesAndRequestsUnified.
	/// </summary>
	public List<ClanInviteRequestUnified> MyInvitesAndRequests
	{
		get { return RequestsAndInvites.list; }
		private set { RequestsAndInvites = new ClanInvitesAndRequests(value); }
	}

	/// <summary>
	/// MyInvitesAndRequests as the invite lists take it.
	/// </summary>
	public ClanInvitesAndRequests RequestsAndInvites { get; private set; }

	private const string LastModificationViewedKey = "clan_last_modification_viewed";

	/// <summary>
	/// The newest clan change the player has seen (server time, ms), kept in PlayerPrefs as a string
	/// (a long doesn't fit their int); 0 before any, so every change counts as unseen.
	/// </summary>
	public long LastModificationViewed
	{
		get { return long.Parse(PlayerPrefs.GetString(LastModificationViewedKey, "0")); }
		set { PlayerPrefs.SetString(LastModificationViewedKey, value.ToString()); }
	}

	/// <summary>
	/// The clan's changes up to now count as seen (the badge stops counting them).
	/// </summary>
	public void MarkAsViewed()
	{
		LastModificationViewed = ServerTimeUtils.currentServerTime;
	}

	public ClanController()
	{
		MyInvitesAndRequests = new List<ClanInviteRequestUnified>();
	}

	public override void Begin()
	{
		Instance = this;
		Player.playerLoadedEvent += FetchSettings;
		if (Player.isLoaded)
		{
			FetchSettings();
		}
	}

	/// <summary>
	/// Asks the hangar for the clan rules; a failed fetch keeps the rules fetched before.
	/// </summary>
	public void FetchSettings()
	{
		Holder.SafeRelease(ref _settingsHolder);
		_settingsHolder = RestApiClient.ClanResource.GetSettings(settings =>
			{
				ClanSettings = settings;
				if (SettingsFetched != null)
				{
					SettingsFetched();
				}
			},
			(status, code, message) => Debug.LogWarning("[ClanController] clan settings not fetched: " + code));
	}

	public override void End()
	{
		Player.playerLoadedEvent -= FetchSettings;
		Holder.SafeRelease(ref _settingsHolder);
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public bool HasMembersExceptMe()
	{
		return IsClanMember && MyClanInstance.HasMembersExceptMe;
	}

	/// <summary>
	/// Takes the clan the server sent for the player (null: no clan) and tells the listeners.
	/// </summary>
	public void ApplyMyClan(ClanWithParticipants details, string myPlayerId)
	{
		long? previousClanId = MyClanInstance != null ? MyClanInstance.Id : null;
		MyClanInstance = details == null ? null : new MyClan(details, myPlayerId);
		if (MyClanInstance != null && previousClanId != MyClanInstance.Id)
			ClanEntryTime = ServerTimeUtils.currentServerTime;
		IsInited = true;
		if (OnMyClanUpdated != null)
		{
			OnMyClanUpdated(IsClanMember, true);
		}
	}

	/// <summary>
	/// Fetches the player's clan and applies it; the callbacks come after the clan is applied.
	/// </summary>
	public Holder UpdateMyClanDetails(Action onSuccess = null, ErrorCallback onError = null)
	{
		return RestApiClient.ClanResource.GetMyClanDetails(response =>
		{
			ApplyMyClan(response != null ? response.Clan : null, Player.id);
			if (onSuccess != null)
			{
				onSuccess();
			}
		}, onError);
	}

	/// <summary>
	/// Searches the clans by a part of their name (and a country, unless null), from start to end
	/// of the matches; an answer with no clans is an empty list.
	/// </summary>
	public Holder GetClanList(int start, int end, string namePart, string countryFlag, Action<List<Clan>> onSuccess, ErrorCallback onError)
	{
		return RestApiClient.ClanResource.GetClansByName(start, end, namePart, countryFlag, response =>
		{
			if (onSuccess != null)
			{
				onSuccess(response != null && response.Clans != null ? response.Clans : new List<Clan>());
			}
		}, onError);
	}

	/// <summary>
	/// The clan league's top of a country and a league (empty: any); null when the server sends none.
	/// </summary>
	public Holder GetTopFiltered(string countryFlag, string league, Action<List<ClanPositionInTop>> onSuccess, ErrorCallback onError)
	{
		return RestApiClient.ClanResource.GetLeagueTop(countryFlag, league, response =>
		{
			if (onSuccess != null)
			{
				onSuccess(response != null ? response.Clans : null);
			}
		}, onError);
	}

	/// <summary>
	/// Fetches the player's requests to clans and invites from clans, and replaces
	/// MyInvitesAndRequests once both have come. A failed fetch calls its own error callback and
	/// leaves the list as it was. Releasing the returned holder drops the answers.
	/// </summary>
	public Holder UpdateMyInvitesAndRequestsUnified(Action onSuccess = null, ErrorCallback onRequestsError = null, ErrorCallback onInvitesError = null)
	{
		var holder = new SimpleHolder();
		List<PlayerRequestToClan> requests = null;
		List<PlayerInviteToClan> invites = null;
		Action tryFinish = () =>
		{
			if (requests == null || invites == null)
			{
				return;
			}
			holder.SafeDeliver(() =>
			{
				var unified = new List<ClanInviteRequestUnified>();
				requests.ForEach(r => unified.Add(new ClanInviteRequestUnified(r)));
				invites.ForEach(i => unified.Add(new ClanInviteRequestUnified(i)));
				MyInvitesAndRequests = unified;
				if (onSuccess != null)
				{
					onSuccess();
				}
			});
		};
		RestApiClient.ClanResource.GetMyRequestsToClan(0, InvitesAndRequestsWindow - 1, response =>
		{
			requests = response != null && response.Requests != null ? response.Requests : new List<PlayerRequestToClan>();
			tryFinish();
		}, (status, code, message) => holder.SafeDeliver(() => onRequestsError.SafeInvoke(status, code, message)));
		RestApiClient.PlayerResource.GetInvitesToClan(0, InvitesAndRequestsWindow - 1, response =>
		{
			invites = response != null && response.Invites != null ? response.Invites : new List<PlayerInviteToClan>();
			tryFinish();
		}, (status, code, message) => holder.SafeDeliver(() => onInvitesError.SafeInvoke(status, code, message)));
		return holder;
	}

	/// <summary>
	/// Leaves the player's clan; once the server has agreed the player is in none.
	/// </summary>
	public Holder LeaveClan(ErrorCallback onError)
	{
		return RestApiClient.ClanResource.LeaveClan(() => ApplyMyClan(null, Player.id), onError);
	}

	/// <summary>
	/// Disbands the player's clan (its owner only); once the server has agreed the player is in none.
	/// </summary>
	public Holder RemoveClan(ErrorCallback onError)
	{
		return RestApiClient.ClanResource.RemoveClan(() => ApplyMyClan(null, Player.id), onError);
	}
}
