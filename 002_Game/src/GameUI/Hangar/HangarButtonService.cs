/*
 * Works out which hangar navigation buttons to show from the lottery happening's gacha containers
 * and tells listeners through ButtonChanged. Player load, init and level-up, container updates,
 * garage mail, buff shop status changes and the container expiry timer all call UpdateData.
 * UpdateData starts a refresh only when none is pending. A refresh loads the containers if they
 * are empty, then sets the gacha and lottery flags and arms a timer for the earliest end time
 * among the active containers. When it finishes, it sets _isUpdated and fires ButtonChanged.
 * Dispose removes every subscription that Initialize adds and stops the timer.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client.Message.Buff;
using BattleMechs.Client.Message.Gacha;
using Game.Core;
using Game.Mail;
using Game.Offers;
using GameUI;
using MVCS.Controller;
using MVCS.Services;
using MVCS.Services.Happenings;
using MVCS.Services.Happenings.Containers;
using MVCS.Services.Player;
using Solvovel.App.Utils;
using RSG;
using UnityEngine;
using Zenject;
using Solvovel.App.Utils.Extensions;

namespace GameUI.Hangar
{
	/// <summary>
	/// Предоставляет данные для Hangar Navigation Panel
	/// </summary>
	public class HangarButtonService : IInitializable, IDisposable, IMailSubscriber<PlayerGarageMessageUpdated>
	{
		/// <summary>
		/// Слушает и сообщает что состояние на одной/нескольких кнопках поменялось
		/// </summary>
		public Action ButtonChanged = () => { };


		[Inject] private IHappeningService	_happenings	= null;
		[Inject] private IPlayerService		_player		= null;
		[Inject] private PlayerService.Inited	_playerInited= null;
		[Inject] private PlayerService.LevelUp	_playerLevelUp= null;
		[Inject] private GachaContainersUpdated	_containersUpdated= null;

		/// <summary>
		/// True when the first FIXED_LIST_GACHA container of the active lottery happening is inside
		/// its time window.
		/// </summary>
		bool			_hasNewGacha;
		/// <summary>
		/// True when the first container of any other view type is inside its time window.
		/// </summary>
		bool			_hasLotteries;
		/// <summary>
		/// False while a refresh runs, so all four Enabled properties report false until
		/// RequestCompleteHandler sets it again.
		/// </summary>
		bool			_isUpdated;
		IPromise		_promise;
		/// <summary>
		/// Wakes UpdateData at the earliest end time among the active containers; at most one is
		/// kept running.
		/// </summary>
		Coroutine		_containersTimer;

		public void Initialize()
		{
			_player.IsLoaded.May(UpdateData);

			_playerInited.AddListener	(UpdateData);
			_playerLevelUp.AddListener	(UpdateData);
			_containersUpdated.AddListener(ContainerUpdatedHandler);

			MailMessenger.Subscribe<PlayerGarageMessageUpdated>(this);
			MenuContext.BuffShopService.OnStatusUpdated += UpdateData;
		}

		private void ContainerUpdatedHandler(string containerId)
		{
			UpdateData();
		}

		private void UpdateData()
		{
			// The refresh starts when _promise is null or already settled. Calls that arrive
			// during a pending refresh are dropped, not queued.
			if (_promise == null ||  _promise.CurState != PromiseState.Pending)
			{
				_isUpdated		= false;
				_promise		= RequestNewGacha().Then(RequestCompleteHandler);
			}
		}

		private void RequestCompleteHandler()
		{
			_isUpdated			= true;
			_promise			= null;

			ButtonChanged();
		}

		private IPromise RequestNewGacha()
		{
			// Any lottery happening, active or not, decides whether containers need loading;
			// UpdateHappennigs then reads only the active one.
			var luckyHappening	= _happenings.GetHappeningByPreset<LuckyHappening>(HappeningPreset.Type.Lottery);

			// With no lottery happening both the new-gacha and lottery flags clear.
			if (luckyHappening == null)
			{
				_hasNewGacha	= false;
				_hasLotteries	= false;
				return Promise.Resolved();
			}
			else if (luckyHappening.GachaContainers.IsNullOrEmpty())
			{
				// Containers are loaded only when the list is null or empty; the flags are
				// computed once loading resolves.
				return luckyHappening.LoadGachaContainers().Then(() => UpdateHappennigs());
			}
			else
			{
				return UpdateHappennigs();
			}
		}

		private IPromise UpdateHappennigs()
		{
			var activeHappening	= _happenings.GetActiveHappeningByPreset<LuckyHappening>(HappeningPreset.Type.Lottery);

			// containers stays null when there is no active lottery happening, which the else
			// branch and the loop both handle.
			var containers = activeHappening.May(x => x.GachaContainers);
			if (!containers.IsNullOrEmpty())
			{
				// Find returns only the first match, so only one container of each kind is
				// checked. For example, if the first FIXED_LIST_GACHA container has expired and a
				// second one is active, _hasNewGacha is still taken from the first.
				_hasNewGacha	= containers.Find(x => x.GachaViewType == "FIXED_LIST_GACHA").May(IsActiveContainer);
				_hasLotteries	= containers.Find(x => x.GachaViewType != "FIXED_LIST_GACHA").May(IsActiveContainer);
			}
			else
			{
				_hasNewGacha	= false;
				_hasLotteries	= false;
			}

			//min активных
			long time			= long.MaxValue;
			// Keeps the smallest ToTime among active containers. If active containers end at 500
			// and 300, the timer fires at 300, and the refresh it triggers no longer counts that
			// container.
			foreach (var gachaContainer in containers ?? new List<GachaContainerSettings>())
			{
				if (IsActiveContainer(gachaContainer))
				{
					time		= Math.Min(gachaContainer.ToTime, time);
				}
			}

			// The old timer is stopped before re-arming, so repeated refreshes never stack
			// wake-ups.
			_containersTimer.TryStop();
			// MaxValue means no container is active, so no timer is needed.
			if (time != long.MaxValue)
			{
				_containersTimer = TimerUtils.WaitUntil(time, UpdateData).TryStart();
			}

			return Promise.Resolved();
		}

		/// <summary>
		/// With no OfferManager, the lifted comparison null &gt; 0 is false.
		/// </summary>
		bool HasOffersToShow => MenuContext.OfferManager?.FindOffersToShow().Count > 0;

		/// <summary>
		/// The banner and the offer button split on _hasNewGacha. The banner shows when there is no
		/// new gacha and the button shows when there is one, so both never show at once.
		/// </summary>
		public bool IsOfferBannerEnabled	=> _isUpdated && !_hasNewGacha							&& HasOffersToShow;
		public bool IsOfferButtonEnabled	=> _isUpdated &&  _hasNewGacha							&& HasOffersToShow;

		public bool IsNewGachaEnabled		=> _isUpdated&&  _hasNewGacha;
		public bool IsLotteryButtonEnabled	=> _isUpdated && _hasLotteries;


		/// <summary>
		/// Проверяет попадание в диапазон активации
		/// </summary>
		public static bool IsActiveContainer(GachaContainerSettings container)
		{
			var serverTime					= ServerTimeUtils.currentServerTime;
			// Both bounds are exclusive: at exactly FromTime or ToTime the container counts as
			// inactive.
			return  container.FromTime < serverTime && serverTime < container.ToTime;
		}

		public void MailReceived(PlayerGarageMessageUpdated message) => UpdateData();

		public void Dispose()
		{
			ButtonChanged = null;

			MailMessenger.Unsubscribe<PlayerGarageMessageUpdated>(this);
			MenuContext.BuffShopService.OnStatusUpdated -= UpdateData;

			_playerInited.RemoveListener(UpdateData);
			_playerLevelUp.RemoveListener(UpdateData);
			_containersUpdated.RemoveListener(ContainerUpdatedHandler);
			// Stops a pending wake-up so UpdateData is not called after disposal.
			_containersTimer.TryStop();
		}
	}
}
