/*
 * Runs a festival that uses a snowflake currency. Activate hooks player-load and level-up events.
 * When the festival manager reports availability, those events fetch a rare-drop log from the
 * server. A non-empty log starts a coroutine that publishes one entry at a time through
 * RareDropItem and an inbox mail message, every 10 to 14 seconds. It walks the log in order first,
 * then picks entries at random. The chest, reward, history and clan methods wrap server requests,
 * and on FESTIVAL_NOT_ALLOWED they refetch festival settings before passing the error to the
 * caller. Deactivate unhooks the events, stops the coroutine and releases any pending log request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using BattleMechs.Client.Requests;
using Game.Core;
using Game.Mail;
using GameUI;
using UnityEngine;

public class NewYearFestival : AbstractFestival
{
	/// <summary>
	/// Bounds in seconds for the random wait between published rare winners, e.g. a draw of 12.3
	/// waits 12.3 seconds.
	/// </summary>
	private const float MIN_UPDATE_INTERVAL = 10f;

	private const float MAX_UPDATE_INTERVAL = 14f;

	private const string _defaultLinkRu = "https://community-ru.example/festival";

	private const string _defaultLinkJa = "https://community-ja.example/festival";

	private const string _defaultLinkEn = "https://community.example/festival";

	private Coroutine _updateRareWinnerCoroutine;

	/// <summary>
	/// Replaced whole by each successful log fetch; UpdateRareWinner indexes into it, so it is
	/// non-empty whenever the rotation is started.
	/// </summary>
	private List<DropItem> _rareDropList = new List<DropItem>();

	/// <summary>
	/// False while the log is shown in order; becomes true once the last entry has been shown,
	/// switching later picks to random.
	/// </summary>
	private bool _winnersLogRandom;

	/// <summary>
	/// Holds the in-flight rare-drop-log request; released on reply, on failure, or in Deactivate.
	/// </summary>
	private Holder _winnersLogHolder;

	public DropItem RareDropItem { get; private set; }

	public override void Activate()
	{
		Init();
		Player.playerLevelUpEvent += OnPlayerLevelUp;
		Player.playerLoadedEvent += OnPlayerLoaded;
		// Covers a player who is already loaded at activation, so the log is fetched without
		// waiting for the load event.
		if (Player.isLoaded)
		{
			OnPlayerLoaded();
		}
	}

	public override void Deactivate()
	{
		StopCoroutines();
		Player.playerLevelUpEvent -= OnPlayerLevelUp;
		Player.playerLoadedEvent -= OnPlayerLoaded;
		StopUpdateRareWinnerCoroutine();
		Holder.SafeRelease(ref _winnersLogHolder);
	}

	private void Init()
	{
		CurrencyId = "SNOWFLAKE";
		RareDropItem = null;
	}

	public override void Apply(FestivalParamsMessage serverFestivalInfo)
	{
		base.Apply(serverFestivalInfo);
		StartCoroutines();
	}

	private void OnPlayerLoaded()
	{
		if (MenuContext.FestivalManager.IsAvailable)
		{
			FetchRareDropLog();
		}
	}

	private void OnPlayerLevelUp()
	{
		// A level-up fetches only when no rotation is running, so an active rotation is not
		// restarted.
		if (MenuContext.FestivalManager.IsAvailable && _updateRareWinnerCoroutine == null)
		{
			FetchRareDropLog();
		}
	}

	protected override void ShowAnnounce()
	{
		// The viewed flag is set after the popup is created, so each popup appears at most once
		// while the flag stays true.
		if (!IsAnnounceViewed && MenuContext.FestivalManager.IsAvailable)
		{
			FestivalInfoPopup.Create(FestivalInfoPopup.Mode.Announce);
			IsAnnounceViewed = true;
		}
	}

	protected override void ShowBegin()
	{
		if (!IsBeginViewed && MenuContext.FestivalManager.IsAvailable)
		{
			FestivalInfoPopup.Create(FestivalInfoPopup.Mode.Start);
			IsBeginViewed = true;
		}
	}

	protected override void ShowEndWarning()
	{
		if (!IsEndWarningViewed && IsActive() && MenuContext.FestivalManager.IsAvailable)
		{
			FestivalInfoPopup.Create(FestivalInfoPopup.Mode.Finish);
			IsEndWarningViewed = true;
		}
	}

	public Holder OpenChest(Action<PlayerRewardMessage> OnSuccess, ErrorCallback OnError, int count = 1)
	{
		Holder holder = RestApiClient.FestivalResource.OpenChest(count, delegate(PlayerRewardMessage rewardMessage)
		{
			// The reward is applied to the player before OnSuccess runs, so the callback sees
			// updated player state.
			Player.ApplyRewardMessage(rewardMessage);
			if (OnSuccess != null)
			{
				OnSuccess(rewardMessage);
			}
		}, delegate(int status, ResponseError code, ErrorMessage message)
		{
			// Refetches server festival settings on this error, yet the caller's OnError still
			// receives it afterwards.
			if (code == ResponseError.FESTIVAL_NOT_ALLOWED)
			{
				MenuContext.FestivalManager.FetchServerSettings();
			}
			if (OnError != null)
			{
				OnError(status, code, message);
			}
		});
		return holder;
	}

	public Holder OpenGoldChest(Action<PlayerRewardMessage> OnSuccess, ErrorCallback OnError, int count = 1)
	{
		Holder holder = RestApiClient.FestivalResource.OpenGoldChest(count, delegate(PlayerRewardMessage rewardMessage)
		{
			Player.ApplyRewardMessage(rewardMessage);
			if (OnSuccess != null)
			{
				OnSuccess(rewardMessage);
			}
		}, delegate(int status, ResponseError code, ErrorMessage message)
		{
			if (code == ResponseError.FESTIVAL_NOT_ALLOWED)
			{
				MenuContext.FestivalManager.FetchServerSettings();
			}
			if (OnError != null)
			{
				OnError(status, code, message);
			}
		});
		return holder;
	}

	public Holder GetAllReward(Action<ChestSettingsMessage> OnSuccess, ErrorCallback OnError)
	{
		Holder holder = RestApiClient.FestivalResource.GetAllReward(delegate(ChestSettingsMessage allRewardMessage)
		{
			if (OnSuccess != null)
			{
				OnSuccess(allRewardMessage);
			}
		}, delegate(int status, ResponseError code, ErrorMessage message)
		{
			if (code == ResponseError.FESTIVAL_NOT_ALLOWED)
			{
				MenuContext.FestivalManager.FetchServerSettings();
			}
			if (OnError != null)
			{
				OnError(status, code, message);
			}
		});
		return holder;
	}

	public Holder GetRewardHistory(Action<AllRewardMessage> OnSuccess, ErrorCallback OnError)
	{
		Holder holder = RestApiClient.FestivalResource.GetRewardHistory(delegate(AllRewardMessage rewardHistoryMessage)
		{
			if (OnSuccess != null)
			{
				OnSuccess(rewardHistoryMessage);
			}
		}, delegate(int status, ResponseError code, ErrorMessage message)
		{
			if (code == ResponseError.FESTIVAL_NOT_ALLOWED)
			{
				MenuContext.FestivalManager.FetchServerSettings();
			}
			if (OnError != null)
			{
				OnError(status, code, message);
			}
		});
		return holder;
	}

	public void UpdateEquipment()
	{
		// Equipment loads only after the garage loads successfully; a failure at either step shows
		// the no-connection popup.
		Player.garage.Load(delegate
		{
			Player.equipment.LoadEquipment(null, delegate
			{
				ErrorPopup.CreateNoConnection(null);
			});
		}, delegate
		{
			ErrorPopup.CreateNoConnection(null);
		});
	}

	public Holder GetClanFestivalInfo(Action<BattleMechs.Client.Api.V1.Festival.FestivalInfo> onSuccess, ErrorCallback onError)
	{
		Holder holder = RestApiClient.ClanResource.GetFestivalInfo(Id, delegate(BattleMechs.Client.Api.V1.Festival.FestivalInfo info)
		{
			if (onSuccess != null)
			{
				onSuccess(info);
			}
		}, delegate(int status, ResponseError code, ErrorMessage message)
		{
			if (code == ResponseError.FESTIVAL_NOT_ALLOWED)
			{
				MenuContext.FestivalManager.FetchServerSettings();
			}
			if (onError != null)
			{
				onError(status, code, message);
			}
		});
		return holder;
	}

	public Holder ClanDonateFunds(int count, Action<BattleMechs.Client.Api.V1.Festival.FestivalInfo> onSuccess, ErrorCallback onError)
	{
		Holder holder = RestApiClient.ClanResource.DonateFunds(Id, CurrencyId, count, delegate(BattleMechs.Client.Api.V1.Festival.FestivalInfo info)
		{
			// Player light info is reloaded with null callbacks, so onSuccess runs without waiting
			// for that reload.
			Player.LoadLightInfo(null, null);
			if (onSuccess != null)
			{
				onSuccess(info);
			}
		}, delegate(int status, ResponseError code, ErrorMessage message)
		{
			if (code == ResponseError.FESTIVAL_NOT_ALLOWED)
			{
				MenuContext.FestivalManager.FetchServerSettings();
			}
			if (onError != null)
			{
				onError(status, code, message);
			}
		});
		return holder;
	}

	private void FetchRareDropLog()
	{
		_winnersLogHolder = RestApiClient.FestivalResource.GetRareDropLog(delegate(RareItemsDropMessage rareDropMessage)
		{
			_rareDropList = rareDropMessage.list;
			// Any running rotation is stopped before a new one starts over the new list.
			StopUpdateRareWinnerCoroutine();
			if (_rareDropList.Count > 0)
			{
				_updateRareWinnerCoroutine = ApplicationContext.CoroutineRunner.Start(UpdateRareWinner());
			}
			Holder.SafeRelease(ref _winnersLogHolder);
		}, delegate
		{
			Holder.SafeRelease(ref _winnersLogHolder);
		});
	}

	private void StopUpdateRareWinnerCoroutine()
	{
		if (_updateRareWinnerCoroutine != null)
		{
			ApplicationContext.CoroutineRunner.Stop(_updateRareWinnerCoroutine);
			_updateRareWinnerCoroutine = null;
		}
	}

	private IEnumerator UpdateRareWinner()
	{
		// Starts at -1 so the first increment shows index 0. With 3 entries it shows 0, 1, 2; at
		// index 2 (Count - 1) random mode turns on, and later picks use Range(0, 3), which yields
		// 0 to 2 because the int upper bound is exclusive.
		int ind = -1;
		_winnersLogRandom = false;
		while (true)
		{
			if (_winnersLogRandom)
			{
				ind = UnityEngine.Random.Range(0, _rareDropList.Count);
			}
			else
			{
				ind++;
			}
			// Assigned before the mail message is built, so RareDropItem and the message always
			// refer to the same entry.
			RareDropItem = _rareDropList[ind];
			MailMessenger.AddMessageToInbox(new FestivalRareWinnerUpdatedMailMessage(RareDropItem));
			if (ind >= _rareDropList.Count - 1)
			{
				_winnersLogRandom = true;
			}
			// The float overload of Random.Range can return either bound, so waits fall between 10
			// and 14 seconds inclusive.
			float second = UnityEngine.Random.Range(MIN_UPDATE_INTERVAL, MAX_UPDATE_INTERVAL);
			yield return new WaitForSeconds(second);
		}
	}

	public string GetSocialLink()
	{
		// A server-provided link takes precedence; otherwise the link is chosen by language code,
		// and any language other than "ru" or "ja" gets the English default.
		if (Player.serverCustomParamsData.externalLinks != null && Player.serverCustomParamsData.externalLinks.festivalLink != null)
		{
			return Player.serverCustomParamsData.externalLinks.festivalLink;
		}
		switch (Game.Localization.Localization.language)
		{
		default:
			return _defaultLinkEn;
		case "ru":
			return _defaultLinkRu;
		case "ja":
			return _defaultLinkJa;
		}
	}
}
