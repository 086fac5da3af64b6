/*
 * Drives the lottery list screen of a lucky happening. On register it wires the view's back,
 * read-more, set and selection events, and sorts the happening's gacha containers with new ones
 * first and then by Order. It hands them to the view and restores a previously selected container
 * if one was injected. While registered it listens for festival updates and leaves the screen once
 * this happening is no longer active. On removal it unsubscribes, disposes the view bindings and
 * dispatches an empty last-viewed id.
 */
using System.Collections.Generic;
using BattleMechs.Client.Message.Gacha;
using Game.Mail;
using JetBrains.Annotations;
using MVCS.Controller;
using MVCS.Model;
using MVCS.Services;
using MVCS.Services.Happenings.Containers;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using Zenject;
using Object = UnityEngine.Object;

namespace MVCS.View.Gacha.List
{
    public class LotteryListMediator : IMediator, IMailSubscriber<FestivalUpdatedMailMessage>
    {
        [Inject] LotteryListView _view;
        [Inject] IScreenManager _screenManager;
        [Inject] LuckyHappening _happening;
        [Inject] ShowLotteryGachaSignal _showGachaSignal;
        [Inject] UpdateLastViewedLotterySignal _updateLastViewedLottery;

        /// <summary>
        /// Optional and possibly null; when set, the view reselects this container on open.
        /// </summary>
        [CanBeNull] [Inject(Id = LuckyHappeningKeys.SelectedGachaContainer, Optional = true)]
        string _lastSelectedContainer;

        /// <summary>
        /// Set by the view's selection event; SetButtonClickHandler reads its Id, so a container
        /// must be selected before that button is used.
        /// </summary>
        GachaContainerSettings _selected;

        public void OnRegister()
        {
            _view.OnBackButtonClick
                .MapListener(BackButtonClickHandler)
                .DisposeWith(_view);
            _view.OnReadMoreButtonClick
                .MapListener(ReadMoreButtonClickHandler)
                .DisposeWith(_view);
            _view.OnSetButtonClick
                .MapListener(SetButtonClickHandler)
                .DisposeWith(_view);
            _view.OnSetSelected
                .MapListener<GachaContainerSettings>(SetSelectedHandler)
                .DisposeWith(_view);

            var containers = _happening.GachaContainers;
            // List.Sort reorders in place the list that GachaContainers returns.
            containers.Sort(Compare);
            _view.SetData(containers);
            _view.SetLink(_happening.Settings.LinkSettings);

            MailMessenger.Subscribe<FestivalUpdatedMailMessage>(this);

            if (!string.IsNullOrEmpty(_lastSelectedContainer))
            {
                _view.SelectContainer(_lastSelectedContainer);
            }
        }

        public void OnRemove()
        {
            MailMessenger.Unsubscribe<FestivalUpdatedMailMessage>(this);
            _view.DisposeBy();
            // An empty id is dispatched as the last viewed lottery when the screen goes away.
            _updateLastViewedLottery.Dispatch(string.Empty);
        }

        void BackButtonClickHandler()
        {
            _screenManager.ShowPreviousScreen(true);
        }

        void ReadMoreButtonClickHandler()
        {
            // Without link settings the button does nothing, with no analytics event and no URL.
            if (_happening.Settings.LinkSettings == null)
            {
                return;
            }

            AnalyticsUtils.TrackFestivalSocialClick("lottery", _happening.Settings.LinkSettings.analyticsKey,
                _happening.Settings.LinkSettings.styleKey);
            UnityEngine.Application.OpenURL(_happening.Settings.LinkSettings.link);
        }

        void SetButtonClickHandler()
        {
            _showGachaSignal.Dispatch(new LotteryContainerQualifiedId(_happening.Settings.Id, _selected.Id));
        }

        void SetSelectedHandler(GachaContainerSettings settings)
        {
            _selected = settings;
            _view.SetupSetView(settings);
        }

        public void MailReceived(FestivalUpdatedMailMessage mailMessage)
        {
            // Updates for other happenings are ignored.
            if (mailMessage.HappeningId != _happening.Settings.Id)
            {
                return;
            }

            if (_happening.IsActive())
            {
                return;
            }

            // The happening has ended, so the screen goes back as if Back was pressed.
            BackButtonClickHandler();
        }

        int Compare(GachaContainerSettings x, GachaContainerSettings y)
        {
            // New containers map to 0 and others to 1, so a new one with Order 5 sorts before an
            // old one with Order 1; Order breaks ties among equals.
            var result = (x.IsNew ? 0 : 1).CompareTo(y.IsNew ? 0 : 1);
            if (result == 0)
            {
                result = x.Order.CompareTo(y.Order);
            }

            return result;
        }
    }
}
