/*
 * Connects the quests screen view to QuestsViewModel and the quests manager, reacting to both view
 * signals and quest mail messages. Each refresh first fetches the quest list into the model. A
 * full update or a light update then follows. A full update redraws the quest list and clan
 * rewards and restarts the clan timer, then runs a light update. A light update refreshes the
 * status panel and badges and marks the shown quests as viewed. A coroutine refetches when the
 * clan quest update time passes, and subscriptions end when the view is disposed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BattleMechs.Client.Common;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Gacha.Reward;
using GameUI;
using Game.Core;
using Game.Localization;
using Game.Mail;
using RestClient;
using RSG;
using MVCS.Controller;
using Solvovel.App.MVCS.Mediation;
using MVCS.View.Quests.Clan;
using Solvovel.App.Components;
using Solvovel.App.Unity;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using Zenject;

namespace MVCS.View.Quests
{
	public class QuestsScreenMediator : IMediator,
		IMailSubscriber<QuestChangedLightMailMessage>,
		IMailSubscriber<QuestFinishedMailMessage>,
		IMailSubscriber<QuestErrorReceivedMailMessage>
	{
		#region bindings from context: Controller

		[Inject] private ShowContentItemInfoPopupSignal _showContentInfo;

		#endregion // Controller

		#region bindings from context: View

		[Inject] private QuestsScreenView _view;

		#endregion // View

		#region bindings from context: Model

		[Inject] private QuestsViewModel _model;

		#endregion // Model

		#region parameters from context

		[Inject(Id = QuestsScreen.TabIntent, Optional = true)] private string _questTabIntent;

		#endregion // from context

		/// <summary>
		/// Each subscription and listener is disposed with the view, so none outlives the screen.
		/// </summary>
		public void OnRegister()
		{
			MailMessenger
				.SubscribeAsDisposable<QuestChangedLightMailMessage>(this)
				.DisposeWith(_view);
			MailMessenger
				.SubscribeAsDisposable<QuestFinishedMailMessage>(this)
				.DisposeWith(_view);
			MailMessenger.SubscribeAsDisposable<QuestErrorReceivedMailMessage>(this).DisposeWith(_view);

			_view.OnShown.AddListener(ScreenShownHandler);
			_view
				.MapListener(_view.OnBack, () => { UIScreen.Show(ScreensManager.Screens.Garage); })
				.DisposeWith(_view);
			_view.MapListener(_view.OnSkipInfo, SkipInfoHandler).DisposeWith(_view);
			_view.MapListener<string>(_view.OnTabChanged, TabChangedHandler).DisposeWith(_view);
			_view.MapListener(_view.OnClanDetails, ShowClanQuestsDetailsHandler).DisposeWith(_view);
			_view
				.MapListener(_view.OnFindClan, () => { UIScreen.Show(ScreensManager.Screens.Clan); })
				.DisposeWith(_view);
			_view
				.MapListener<ContentItemInfo>(_view.OnInfo, _showContentInfo.Dispatch)
				.DisposeWith(_view);
		}

		private void TabChangedHandler(string tabId)
		{
			_model.Select(tabId);
			FullUpdate();
		}

		/// <summary>
		/// Unsubscribes itself, so the initial fetch and tab choice run only on the first show.
		/// </summary>
		private void ScreenShownHandler()
		{
			_view.OnShown.RemoveListener(ScreenShownHandler);
			MenuContext.CoreGameUI.ShowLoadingSplash();
			Fetch()
				.Then(() => { SelectIntendedOrDefaultTab(); })
				.Then(FullUpdate)
				.CancelWith(_view);
		}

		/// <summary>
		/// Uses the tab named by the injected intent if the model has it. Otherwise it uses the
		/// first tab, which is BONUS after any Update because Update creates BONUS first.
		/// </summary>
		private void SelectIntendedOrDefaultTab()
		{
			var intentFound = _model.TabInfo.Any(x => x.TabId == _questTabIntent);
			string tabId = intentFound ? _questTabIntent : _model.TabInfo[0].TabId;
			_model.Select(tabId);
		}

		/// <summary>
		/// Called by the clan timer coroutine; unlike the first show, it keeps the current tab
		/// selection.
		/// </summary>
		private void OnCountdownFinished()
		{
			MenuContext.CoreGameUI.ShowLoadingSplash();
			Fetch().Then(FullUpdate).CancelWith(_view);
		}

		private void MarkAsViewed()
		{
			MenuContext.QuestsManager.MarkAsViewed(_model.GetSelectedTabQuests(), _model.Cache);
		}

		private void SkipInfoHandler()
		{
			var header = Localization.GetText("QuestSkipNotificationTitle", true);
			var simpleText = Localization.GetFormattedText("QuestSkipNotificationDesc", false,
				MenuContext.QuestsManager.SkipsPerDay);

			UniversalPopup.CreateSimple(header, simpleText);
		}

		/// <summary>
		/// A light change only refreshes status and badges. A finished quest also rebuilds the list
		/// and clan rewards.
		/// </summary>
		public void MailReceived(QuestChangedLightMailMessage message)
		{
			Fetch().Then(LightUpdate).CancelWith(_view);
		}

		public void MailReceived(QuestFinishedMailMessage message)
		{
			Fetch().Then(FullUpdate).CancelWith(_view);
		}

		/// <summary>
		/// Only ResourceException failures reach FailToUpdate; other errors are caught without a
		/// popup. The loading splash is hidden whether the fetch succeeds or fails.
		/// </summary>
		private IPromise Fetch()
		{
			return MenuContext.QuestsManager
				.List(false)
				.Then((List<QuestInfo> data) => { _model.Update(data); })
				.Catch((Exception error) =>
				{
					(error as ResourceException).May(FailToUpdate);
				})
				.CancelWith(_view)
				.Finally(() => { MenuContext.CoreGameUI.HideLoadingSplash(); });
		}

		private void FullUpdate()
		{
			// The model is rebuilt from the manager's cached quests. Update then re-applies the
			// current tab, so QuestStatus matches it before it is read.
			MenuContext.QuestsManager.May(questManager =>
			{
				_model.Update(questManager.CachedQuests);
				ResetClanQuestsUpdateTimer();
				var status = _model.QuestStatus;

				// Rewards show on the CLAN tab unless the league is disabled and the player is a
				// clan member. Example: league disabled and not a member gives true; league
				// disabled and a member gives false.
				var showClanUpdateRewards = false;
				if (status.SelectedTab == "CLAN")
				{
					showClanUpdateRewards = status.IsClanLeagueEnabled;
					showClanUpdateRewards = showClanUpdateRewards || !status.IsClanLeagueEnabled && !status.IsClanMember;
				}

				var clanUpdateRewards = showClanUpdateRewards ? _model.ClanLeagueUpdateRewards : null;

				_view.UpdateQuests(_model.GetSelectedTabQuests(), clanUpdateRewards, status);
				LightUpdate();
			});
		}

		private void LightUpdate()
		{
			// True when any quest in the tab has adAvailable set and false; a null adAvailable
			// does not count.
			var hasAd = _model.GetSelectedTabQuests()
				.Any(x => x.adAvailable.HasValue && !x.adAvailable.Value);

			_view.UpdateQuestStatus(_model.QuestStatus, hasAd);
			_view.UpdateBadges(_model.TabInfo);
			MarkAsViewed();
		}

		public void MailReceived(QuestErrorReceivedMailMessage message)
		{
			ErrorReceived(message.FailInfo);
		}

		private void FailToUpdate(ResourceException exception)
		{
			Debug.Log(string.Format("Error: {0}, {1}, {2}", exception.Status, exception.Code, exception.ErrorMessage));
			var failInfo = RestClientUtils.GetFailInfo(exception.Status, exception.Code, exception.ErrorMessage);
			ErrorReceived(failInfo);
		}

		/// <summary>
		/// Maintenance gets its own popup; every other reason, including None, shows the
		/// no-connection popup.
		/// </summary>
		private void ErrorReceived(PlayerRequestFailInfo failedInfo)
		{
			switch (failedInfo.reason)
			{
				case PlayerRequestFailReason.Maintenance:
					ErrorPopup.Create(string.Empty, Localization.GetText("QuestsOnMaintenance"), null, string.Empty);
					break;

				case PlayerRequestFailReason.None:
				case PlayerRequestFailReason.ServerLocked:
				case PlayerRequestFailReason.Unknown:
				default:
					ErrorPopup.CreateNoConnection();
					break;
			}
		}

		private void ShowClanQuestsDetailsHandler()
		{
			ClanQuestsStatusPopup.Create(_model.GetClanStatusInfo());
		}

		/// <summary>
		/// Stops any pending countdown first, so at most one clan refresh is scheduled. No
		/// countdown starts when the update date is now or already past.
		/// </summary>
		private void ResetClanQuestsUpdateTimer()
		{
			var runner = ApplicationContext.CoroutineRunner;
			_clanUpdateRoutine.May(runner.Stop);
			float deltaTimeInSeconds = ServerTimeUtils.GetDeltaTimeInSec(_model.QuestStatus.ClanNextUpdateDate);
			if (deltaTimeInSeconds > 0)
				_clanUpdateRoutine = runner.Start(UpdateAfter(deltaTimeInSeconds));
		}

		/// <summary>
		/// Stops the countdown so it cannot refetch after the mediator is removed.
		/// </summary>
		public void OnRemove()
		{
			_clanUpdateRoutine.May(x => { ApplicationContext.CoroutineRunner.Stop(x); });
			_view.DisposeBy();
		}

		private Coroutine _clanUpdateRoutine;

		/// <summary>
		/// Waits in real time, so Time.timeScale does not stretch or freeze the countdown.
		/// </summary>
		private IEnumerator UpdateAfter(float delay)
		{
			yield return new WaitForSecondsRealtime(delay);
			OnCountdownFinished();
		}
	}
}
