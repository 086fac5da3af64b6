/*
 * Mediates the upgrade popup by wiring the view's shown, state, close, buy and skip events and by
 * listening for ItemUpdatedMessage mail about the shown item. The popup's state decides both the
 * TraitCommand sent to the trait rows and what the buy button does. Buying, skipping and mail
 * replies set a new state and item on the view and then run OnStateRequested again, which
 * refreshes the rows in place. OnRemove releases the holders from the video-ad skip path along
 * with the view listeners and the mail subscription.
 */
using System;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using GameUI;
using Game.Core;
using Game.Localization;
using Game.Mail;
using MVCS.Services.Player;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using UnityEngine.Events;
using Zenject;

namespace MVCS.View.Upgrade {
    public class UpgradePopupMediator : IMediator, IMailSubscriber<ItemUpdatedMessage> {
        private const string VideoAdErrorTag = "videoad/error_popup";
        private const string PromotionPopupSource = "upgrage_popup";
        
        [Inject]
        private IUpgradeService _upgradeService;
        [Inject]
        private UpgradePopup _view;
        
        private Holder _upgradeByVideoHolder;
        private Holder _showAdHolder;
        
        
        #region IMediator implementation
        
        void IMediator.OnRegister() {
            _view.OnShown.MapListener(OnPopupShown).DisposeWith(_view);
            _view.OnStateRequested.MapListener(OnStateRequested).DisposeWith(_view);
            _view.OnClose.MapListener(_view.Close).DisposeWith(_view);
            _view.OnBuy.MapListener(OnBuy).DisposeWith(_view);
            _view.OnSkip.MapListener(OnSkip).DisposeWith(_view);
            
            MailMessenger.Subscribe<ItemUpdatedMessage>(this);
        }
        
        void IMediator.OnRemove() {
            _view.DisposeBy();
            MailMessenger.Unsubscribe<ItemUpdatedMessage>(this);
            Holder.SafeRelease(ref _upgradeByVideoHolder);
            Holder.SafeRelease(ref _showAdHolder);
        }
        
        #endregion
        
        #region Event handlers

        private void OnPopupShown() {
            // Init sets the bars and values without animation and hands the group a full new list.
            var temp = TraitsCollection.CreateWithCommand(TraitCommand.Init, _view.Item, _view.TraitsSettings);
            _view.TraitDataGroup.SetData(temp);
        }

        private void OnStateRequested() {
            var current = _view.Item;

            // The state is resolved from the item once, and again after the level-up (Undefined).
            // Other calls keep the state set by OnBuy or by mail.
            if (_view.State == UpgradePopupState.Initialization || _view.State == UpgradePopupState.Undefined) {
                _view.State = ResolveState(current, current.CloneNextLevel());
            }
            
            // Set is the default for states not listed here, such as Ready, MaxedOut and
            // LevelRestricted.
            var command = TraitCommand.Set;
            switch (_view.State) {
                case UpgradePopupState.InProgress:
                    command = TraitCommand.Progress;
                    break;
                case UpgradePopupState.LevelUp:
                    command = TraitCommand.Advance;
                    break;
                case UpgradePopupState.EnhanceRequired:
                    command = TraitCommand.ForceMax;
                    break;
            }
            
            var temp = TraitsCollection.CreateWithCommand(command, current, _view.TraitsSettings);
            var group = _view.TraitDataGroup;
            
            // When the row count is unchanged the existing renderers are reused, so the widgets
            // keep their current fill and a Set command animates from it. A different count
            // replaces the group's data.
            if (temp.Count != group.Items.Count) {
                group.SetData(temp);
                return;
            }
            
            for (int i = 0, cnt = temp.Count; i < cnt; i++) {
                group.Items[i].SetData(temp[i]);
            }
        }

        /// <summary>
        /// The checks run in priority order: a running upgrade comes first, then an item that
        /// cannot be upgraded, then the player level the next level needs, then a pending rank
        /// enhancement. Otherwise the item is ready.
        /// </summary>
        private UpgradePopupState ResolveState(IUpgradableItem from, IUpgradableItem to) {
            if (_upgradeService.IsUpgrading(from)) {
                return UpgradePopupState.InProgress;
            }

            if (!from.IsUpgradable) {
                return UpgradePopupState.MaxedOut;
            }

            // Only this check uses the next-level clone.
            if (Player.level < to.MinPlayerLevel) {
                return UpgradePopupState.LevelRestricted;
            }

            if (from.NextUpgradeRank) {
                return UpgradePopupState.EnhanceRequired;
            }
            
            return UpgradePopupState.Ready;
        }

        void IMailSubscriber<ItemUpdatedMessage>.MailReceived(ItemUpdatedMessage message) {
            var src = _view.Item;
            var dst = message.Item;

            // Mail about other items is ignored.
            if (!dst.Id.Equals(src.Id)) {
                return;
            }
            
            // A level increase keeps the current item on the view, so the trait data is still
            // built from the item as it was before the level-up.
            if (src.Level < dst.Level) {
                _view.State = UpgradePopupState.LevelUp;
                OnStateRequested();
                return;
            }
            
            // A running upgrade replaces the item, so the remaining time and the traits come from
            // the message's copy.
            if (dst.UpgradeRestTimeSec > 0) {
                _view.Item = dst;
                _view.State = UpgradePopupState.InProgress;
                OnStateRequested();
            }
        }
        
        private void OnBuy() {
            // States without a case here, such as LevelRestricted and LevelUp, make the button do
            // nothing.
            switch (_view.State) {
                case UpgradePopupState.Ready:
                    // A fast upgrade that succeeds closes the popup without the timed flow below.
                    if (_upgradeService.TryToUpgradeFast(_view.Item)) {
                        _view.Close();
                        return;
                    }

                    _view.PlaySound(UISounds.Upgrade);
                    _view.WaitingForServer = true;
                    // The callback gets null on failure, which only clears the waiting flag. A
                    // returned item switches the popup to InProgress.
                    _upgradeService.StartUpgrade(_view.Item, _view.Source, item => {
                        if (item != null) {
                            _view.Item = item;
                            _view.State = UpgradePopupState.InProgress;
                            OnStateRequested();
                        } else {
                            _view.WaitingForServer = false;
                        }
                    });

                    break;
                    
                case UpgradePopupState.InProgress:
                    _view.PlaySound(UISounds.UpgradeSkip);
                    _view.WaitingForServer = true;
                    // On success only the source label is changed for later requests. The waiting
                    // flag is cleared only on failure.
                    _upgradeService.SkipUpgrade(_view.Item, _view.Source, item => {
                        if (item != null) {
                            _view.Source = "pop-up/upgrade";
                        } else {
                            _view.WaitingForServer = false;
                        }
                    });
                    break;
                    
                case UpgradePopupState.EnhanceRequired:
                    _view.Close();
                    PromotionPopup.CreatePromotionPopup(_view.Item, PromotionPopupSource);
                    break;

                case UpgradePopupState.MaxedOut:
                    _view.Close();
                    break;
            }
        }

        private void OnSkip() {
            // The upgrade-by-video request is sent only after the ad completes. Its callbacks
            // return early if the holder has already been released, for example by OnRemove. If
            // the ad fails, a localized error dialog is shown and the skip button is refreshed.
            _showAdHolder = PlayerContext.AdsService.ShowAd(VideoAdInGame.UpgradePopupProgress, () => {
                _upgradeByVideoHolder = MenuContext.UpgradeController.UpgardeByVideo(
                    _view.Item,
                    VideoAdInGame.UpgradePopupProgress, 
                    (item) => {
                        if(!Holder.SafeCheck(_upgradeByVideoHolder))
                            return;
                        Holder.SafeRelease(ref _upgradeByVideoHolder);
                    }, 
                    (status, code, message) => {
                        if(!Holder.SafeCheck(_upgradeByVideoHolder))
                            return;
                        Holder.SafeRelease(ref _upgradeByVideoHolder);
                        _view.RefreshSkipButton();
                    });
            }, (result) => {
                var parameters = new UniversalPopupParameters {
                    DialogType = UniversalPopupParameters.PopupType.Dialog,
                    MainText = Localization.GetText(VideoAdErrorTag),
                    HideButton = true
                };
                UniversalPopup.Create(parameters);
                _view.RefreshSkipButton();
            });
        }
        
        #endregion
    }
}
