/*
 * Runs a popup that upgrades a mech or an equipment item. A static factory builds it from a prefab
 * and stores the item, and OnShow picks a view state by comparing the item with its next-level
 * clone. Each State method stops running timers and animations, fills the stat bars, title, time
 * label and OK button, and records _state last. OnOKButtonClick reads _state to start an upgrade,
 * pay to skip one, open promotion or do nothing. Server callbacks, ItemUpdatedMessage mail and
 * timer coroutines move the view from in-progress through a completion animation to the next
 * level.
 */
using Game.Core;
using Game.Mail;
using Game.MVVM;
using Game.ResourceSystem;
using Game.Services;
using Game.Utils;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using BattleMechs.Data.Storage;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Assertions;
using UnityEngine.UI;
using Localization = Game.Localization;

namespace GameUI
{
    /// <summary>
    /// Because it implements IMailSubscriber, MailReceived is called only while subscribed: from
    /// the end of OnShow until OnHide or OnDestroy unsubscribes.
    /// </summary>
    public class UpgradePopup : Window, IMailSubscriber<ItemUpdatedMessage>
    {
        private const string UPGRADE_WEAPON = "CONFIRM_UPGRADE_WEAPON";
        private const string UPGRADE_ROBOT = "CONFIRM_UPGRADE_ROBOT";

        /// <summary>
        /// Localization tag for the dialog text shown when the rewarded video in OnSkipByAdClick
        /// reports a failure.
        /// </summary>
        private const string VideoAdErrorTag = "videoad/error_popup";

        /// <summary>
        /// Dialog behaviour prefab that ChooseBehaviour instantiates when the popup was created
        /// with asPopup true; otherwise BaseBehaviourPrefab is used.
        /// </summary>
        public DialogBehaviour UpgradeFinishedBehaviour;

        [SerializeField]
        private ItemNameAndLevelBlock _level;
        public Text itemNameLabel;
        public Text timeLabel;
        public Text separateTimeLabel;
        public EquipmentRenderer mechSprite;
        public Animator levelUpAnimator;
        public Text levelUpTextLabel;
        public Animator waitForserverResponseAnimation;
        public Image baseRenderBackImage;
        public RectTransform backTopPanel;
        public ShopActionButtonController okButton;

        [SerializeField]
        private VideoAdButton _videoAdButton;

        public Animator okButtonFrameAnimation;
        public BaseInfoPanel infoPanel;
        public RectTransform maximumPanelTransform;
        public Text maximumTextLabel;
        public Sprite healthIcon;
        public Sprite speedIcon;
        public Sprite damageIcon;
        public Sprite regenIcon;
        public Sprite armorIcon;
        /// <summary>
        /// Click guard. It is set on every OK click and cleared at the end of that frame by
        /// MakeOkButtonClickable, so a second click in the same frame is ignored.
        /// </summary>
        private bool isOkButtonClicked = false;
        /// <summary>
        /// Multiplies the start-of-rank stat to get the bar minimum. For example, a start health of
        /// 1000 gives a minimum of 0.4 × 1000 = 400, so even the weakest level shows a partly
        /// filled bar.
        /// </summary>
        public float startParamOffset = 0.4f;
        /// <summary>
        /// Duration passed to each element's ShowParam and to TimerShowUpgradeComplete, which runs
        /// the full upgrade time down to zero within about this many seconds.
        /// </summary>
        public float progressAnimTime = 0.4f;
        /// <summary>
        /// Mech popups are resized to this height at creation. Equipment popups start at the
        /// one-parameter height and grow to the two-parameter height only for energy shields, which
        /// show two bars.
        /// </summary>
        public int desiredMechUpdatePopupHeight = 420;
        [SerializeField]
        private float _desiredItemUpdatePopupHeightWithOneParameter = 350f;
        [SerializeField]
        private float _desiredItemUpdatePopupHeightWithTwoParameters = 420f;

        /// <summary>
        /// Type id of the last item whose image was rendered; UpdateImage compares against it so
        /// the sprite is rebuilt only when the type changes.
        /// </summary>
        private string _prevTypeId;
        private const string _lockedButtonPrefabPath = "UI/Popups/LockedButtonForPopup";

        private const string _levelTooLowTag = "hangar/upgrade_lvl_too_low";

        /// <summary>
        /// Written as the last step of every State method. OnOKButtonClick branches on it, and
        /// BlockOkButton does nothing while it is MaximumUpgradeLevel or NextRankUpgrade.
        /// </summary>
        private EPopupState _state;
        private IUpgradableItem _selectedItem;
        private UpgradeInfoPanelElement _upgradeElement1;
        private UpgradeInfoPanelElement _upgradeElement2;
        /// <summary>
        /// True from sending a start or skip request until its callback runs. While true, Close
        /// shows the loading splash instead of closing, SkipPriceCoroutine stops repricing, and
        /// ShowParam keeps the OK button blocked.
        /// </summary>
        private bool _waitForServerResponse;
        /// <summary>
        /// Number of ShowParam animations still running; the OK button is unblocked only after this
        /// drops back to zero.
        /// </summary>
        private int _activeUpdateAnimationsCount;
        /// <summary>
        /// Set false in the ready and advance states, true when advancing into a next-rank item,
        /// and to !IsUpgradable while in progress.
        /// </summary>
        private bool _upgradesFull;
        /// <summary>
        /// Handles kept so the coroutines can be stopped when the state changes. The timers set
        /// _timerCoroutine to null themselves when they finish.
        /// </summary>
        private IEnumerator _timerCoroutine;
        private IEnumerator _buttonSkipPriceCoroutine;

        private bool _useFinishedBehaviur;
        private bool _startWithAnimation;
        private string _sourceUI;
        /// <summary>
        /// Holders for the pending video-upgrade request and the shown ad. Callbacks check the
        /// first with SafeCheck, and OnDestroy releases both.
        /// </summary>
        private Holder _upgradeByVideoHolder;
        private Holder _showAdHolder;

        /// <summary>
        /// The choice depends on _useFinishedBehaviur, which CreateUpgradePopup copies from
        /// asPopup, so the factory must set it before the window picks its behaviour.
        /// </summary>
        protected override void ChooseBehaviour()
        {
            DialogBehaviour boh = _useFinishedBehaviur ? UpgradeFinishedBehaviour : BaseBehaviourPrefab;
            DialogBehaviour boc = UnityEngine.Object.Instantiate(boh);
            boc.SetParentWindow(this);
        }

        /// <summary>
        /// Renders only when the item is a MechFullInfo; any other item leaves the current sprite
        /// as it is.
        /// </summary>
        private void UpdateMechImage(ref IUpgradableItem mechInfo)
        {
            if (mechInfo is MechFullInfo)
            {
                mechSprite.RenderMech((MechFullInfo)mechInfo);
            }
        }

        /// <summary>
        /// Renders by TypeId for any non-null item. UpdateUpgradeItemsParams calls it only for
        /// EquipmentFullInfo.
        /// </summary>
        private void UpdateEquipImage(ref IUpgradableItem equipInfo)
        {
            if (equipInfo != null)
            {
                mechSprite.RenderEquipment(equipInfo.TypeId);
            }
        }

        /// <summary>
        /// Dispatches on _state. Start and skip block the button and mark a server wait until their
        /// callbacks run.
        /// </summary>
        public override void OnOKButtonClick()
        {
            // A repeated click in the same frame returns here before any state handling.
            if (isOkButtonClicked)
                return;

            isOkButtonClicked = true;
            StartCoroutine(MakeOkButtonClickable());

            switch (_state)
            {
                // While the completion animation plays, or while the player level is too low, a
                // click does nothing.
                case EPopupState.UpgradePopupStateProceedAnimation:
                case EPopupState.UpgradePopupStateNotEnoughLevel:
                    return;
                // Closes this popup first, then opens the promotion popup for the same item.
                case EPopupState.UpgradePopupStateNextRankUpgrade:
                    Close();
                    PromotionPopup.CreatePromotionPopup(_selectedItem, "upgrage_popup");
                    base.OnOKButtonClick();
                    break;
                case EPopupState.UpgradePopupStateReadyToUpgrade:
                case EPopupState.UpgradePopupStateAdvanceToNextLevel:
                    if (UISoundsController.instance != null)
                    {
                        UISoundsController.instance.PlaySound(UISounds.Upgrade);
                    }

                    // When the upgrade controller reports another upgrade for the item,
                    // UpgradeFast handles it and the popup closes without waiting for a server
                    // reply.
                    if (MenuContext.UpgradeController.HasOtherUpgrade(_selectedItem))
                    {
                        MenuContext.UpgradeController.UpgradeFast(_selectedItem);
                        Close();
                        return;
                    }

                    // The wait flag must be set before the request so a Close during the request
                    // shows the splash instead of closing, and the blocked button prevents a
                    // second request.
                    WaitForServerResponse(true);
                    BlockOkButton(true);
                    // On success the splash that Close may have shown is hidden and the view
                    // switches to in-progress using the returned item. On error the button is
                    // unblocked and an error popup is shown. The third callback only clears the
                    // wait and unblocks.
                    MenuContext.UpgradeController.StartUpgrade(
                        _selectedItem,
                        _sourceUI,
                        (item) =>
                        {
                            WaitForServerResponse(false);
                            MenuContext.CoreGameUI.HideLoadingSplash();
                            // SuccessStartUpgradeItem stores the returned item, so later timers
                            // read the remaining time from the server's copy.
                            SuccessStartUpgradeItem(item, item.CloneNextLevel());
                        },
                        (status, code, message) =>
                        {
                            WaitForServerResponse(false);
                            MenuContext.CoreGameUI.HideLoadingSplash();
                            BlockOkButton(false);
                            // UnknownPlayer errors produce no error popup; every other error code
                            // shows the generic upgrade error.
                            if ( code != ResponseError.UnknownPlayer )
                            {
                                ErrorPopup.Create(Localization.Localization.GetText("error/upgrade"));
                            }

                        },
                        () =>
                        {
                            WaitForServerResponse(false);
                            BlockOkButton(false);
                        });
                    break;
                // In progress, a click pays hard currency to skip. The success callback does not
                // change the view itself; the level-up display comes from MailReceived when a
                // higher level arrives, or from the timer reaching zero.
                case EPopupState.UpgradePopupStateInProgress:
                    WaitForServerResponse(true);
                    BlockOkButton(true);
                    if (UISoundsController.instance != null)
                    {
                        UISoundsController.instance.PlaySound(UISounds.UpgradeSkip);
                    }
                    MenuContext.UpgradeController.SkipUpgrade(
                        _selectedItem,
                        _sourceUI,
                        (item) =>
                        {
                            WaitForServerResponse(false);
                            BlockOkButton(false);
                            MenuContext.CoreGameUI.HideLoadingSplash();
                            // Once a skip succeeds, later requests from this popup report the
                            // popup itself as their source instead of the caller's source.
                            _sourceUI = "pop-up/upgrade";
                        },
                        (status, code, message) =>
                        {
                            WaitForServerResponse(false);
                            BlockOkButton(false);
                            MenuContext.CoreGameUI.HideLoadingSplash();
                            if ( code != ResponseError.UnknownPlayer )
                            {
                                ErrorPopup.Create(Localization.Localization.GetText("error/skip_upgrade"));
                            }
                        });
                    break;
                // None and MaximumUpgradeLevel fall through to the base window's OK handling.
                default:
                    base.OnOKButtonClick();
                    break;
            }
        }

        /// <summary>
        /// Waiting for the end of frame means the guard covers only clicks handled in the current
        /// frame; the next frame accepts clicks again.
        /// </summary>
        private IEnumerator MakeOkButtonClickable()
        {
            yield return new WaitForEndOfFrame();
            isOkButtonClicked = false;
        }

        private enum EPopupState
        {
            None,
            UpgradePopupStateReadyToUpgrade,
            UpgradePopupStateInProgress,
            UpgradePopupStateMaximumUpgradeLevel,
            UpgradePopupStateNotEnoughLevel,
            UpgradePopupStateProceedAnimation,
            UpgradePopupStateAdvanceToNextLevel,
            UpgradePopupStateNextRankUpgrade
        }

        /// <summary>
        /// Called at the start of every State method except the in-progress redirects, so no timer,
        /// skip-price update or idle bar animation from the previous state keeps running.
        /// _timerCoroutine is stopped but keeps its handle; StopTimer is what sets it to null.
        /// </summary>
        private void NewUpgradableStateStart()
        {
            if (_timerCoroutine != null)
            {
                StopCoroutine(_timerCoroutine);
            }
            if (_buttonSkipPriceCoroutine != null)
            {
                StopCoroutine(_buttonSkipPriceCoroutine);
            }
            if (_upgradeElement1 != null)
            {
                _upgradeElement1.ShowProgressIdleAnimation(false);
            }
            if (_upgradeElement2 != null)
            {
                _upgradeElement2.ShowProgressIdleAnimation(false);
            }
            _activeUpdateAnimationsCount = 0;
        }

        /// <summary>
        /// Counts itself in _activeUpdateAnimationsCount and blocks OK while the element animates.
        /// For example, health and speed start together and the count is 2; health ends and the
        /// count is 1, still blocked; speed ends and the count is 0, so the button unblocks unless
        /// a server wait is pending.
        /// </summary>
        private IEnumerator ShowParam(UpgradeInfoPanelElement element,
                                      Sprite icon,
                                      string paramName,
                                      string unitName,
                                      float currentValue,
                                      float upgradedValue,
                                      float minValue,
                                      float maxValue,
                                      bool upgradeEnded,
                                      bool advanceInnerValue)
        {
            ++_activeUpdateAnimationsCount;

            BlockOkButton(true);
            // Stops an earlier animation on the same element so two animations never drive one bar
            // at once.
            element.StopAllCoroutines();
            yield return StartCoroutine(element.ShowParam(icon,
                                                          paramName,
                                                          unitName,
                                                          currentValue,
                                                          upgradedValue,
                                                          minValue,
                                                          maxValue,
                                                          progressAnimTime,
                                                          upgradeEnded,
                                                          advanceInnerValue));
            // The unblock argument combines both blockers, so the end of an animation never
            // re-enables the button during a pending request.
            --_activeUpdateAnimationsCount;
            BlockOkButton(_activeUpdateAnimationsCount > 0 || _waitForServerResponse);
        }

        private void ToggleMaskRects(RectMask2D[] masks, bool on)
        {
            for (int i = 0; i < masks.Length; ++i)
            {
                masks[i].gameObject.SetActive(on);
            }
        }

        /// <summary>
        /// Fills the two stat bars. Each bar runs from startParamOffset times the rank's starting
        /// value up to the rank's top value, and shows from's value moving toward to's.
        /// upgradeEnded and advanceInnerValue pass through to the element animation.
        /// </summary>
        private void UpdateUpgradeItemsParams(IUpgradableItem from, IUpgradableItem to, bool upgradeEnded, bool advanceInnerValue)
        {
            bool updateImage = UpdateImage(from);
            if (from is MechFullInfo)
            {
                MechFullInfo fromMechInfo = (MechFullInfo)from;
                MechFullInfo toMechInfo = to as MechFullInfo;
                // The top mech is looked up for to's rank and the start mech for from's rank, both
                // with from's skin, so the bar range follows the rank being previewed.
                MechFullInfo topMechInfo = ShopMechsService.GetTopMech(to.TypeId,
                                                                        to.Rank,
                                                                        fromMechInfo.SkinId);
                MechFullInfo startMechInfo = ShopMechsService.GetStartMech(from.TypeId,
                                                                       from.Rank,
                                                                       fromMechInfo.SkinId);

                // The RectMask2D components under both elements are turned off while the image may
                // be re-rendered and turned back on afterwards, even when no render happens.
                RectMask2D[] masks1 = _upgradeElement1.gameObject.GetComponentsInChildren<RectMask2D>();
                RectMask2D[] masks2 = _upgradeElement2.gameObject.GetComponentsInChildren<RectMask2D>();
                ToggleMaskRects(masks1, false);
                ToggleMaskRects(masks2, false);

                if (updateImage)
                {
                    UpdateMechImage(ref from);
                }

                ToggleMaskRects(masks1, true);
                ToggleMaskRects(masks2, true);

                // Bars are updated only when to is also a mech; otherwise they keep their previous
                // values.
                if (toMechInfo != null)
                {
                    StartCoroutine(ShowParam(_upgradeElement1,
                                             healthIcon,
                                             "UpgradeHealth",
                                             string.Empty,
                                             fromMechInfo.HealthPoints,
                                             toMechInfo.HealthPoints,
                                             startParamOffset * startMechInfo.HealthPoints,
                                             topMechInfo.HealthPoints,
                                             upgradeEnded,
                                             advanceInnerValue));
                    StartCoroutine(ShowParam(_upgradeElement2,
                                             speedIcon,
                                             "UpgradeSpeed",
                                             "m/s",
                                             fromMechInfo.Speed,
                                             toMechInfo.Speed,
                                             startParamOffset * startMechInfo.Speed,
                                             topMechInfo.Speed,
                                             upgradeEnded,
                                             advanceInnerValue));
                }
            }
            else if (from is EquipmentFullInfo)
            {
                RectMask2D[] masks1 = _upgradeElement1.gameObject.GetComponentsInChildren<RectMask2D>();
                RectMask2D[] masks2 = _upgradeElement2.gameObject.GetComponentsInChildren<RectMask2D>();
                ToggleMaskRects(masks1, false);
                ToggleMaskRects(masks2, false);

                if ( updateImage )
                {
                    UpdateEquipImage(ref from);
                }

                ToggleMaskRects(masks1, true);
                ToggleMaskRects(masks2, true);

                EquipmentFullInfo fromInfo = from as EquipmentFullInfo;
                EquipmentFullInfo toInfo = to as EquipmentFullInfo;
                // Equipment bars need a valid next-level item. Top and start are taken from from's
                // type and rank.
                if (toInfo != null && toInfo.IsValid)
                {
                    EquipmentFullInfo topInfo = EquipmentAdapter.GetTopEquipment(fromInfo.TypeId, fromInfo.Rank);
                    EquipmentFullInfo startInfo = EquipmentAdapter.GetStartEquipment(fromInfo.TypeId, fromInfo.Rank);

                    float fromValue = 0;
                    float toValue = 0;
                    float startValue = 0;
                    float topValue = 0;

                    // Only CommonWeapon fills these locals from max damage; shields read their own
                    // fields below, so for them the four locals stay zero.
                    switch (fromInfo.displayType)
                    {
                        case EquipmentFullInfo.EquipmentDisplayType.CommonWeapon:
                            fromValue = fromInfo.GetMaxDamage();
                            toValue = toInfo.GetMaxDamage();
                            startValue = startInfo.GetMaxDamage();
                            topValue = topInfo.GetMaxDamage();

                            break;
                        default:
                            break;
                    }

                    switch (fromInfo.displayType)
                    {
                        case EquipmentFullInfo.EquipmentDisplayType.CommonWeapon:
                            StartCoroutine(ShowParam(_upgradeElement1,
                                   damageIcon,
                                   "UpgradeDamage",
                                   string.Empty,
                                   fromValue,
                                   toValue,
                                   startParamOffset * startValue,
                                   topValue,
                                   upgradeEnded,
                                   advanceInnerValue));
                            // Weapons and plain shields show one bar, so the second element is
                            // hidden. The window keeps the one-parameter height set at creation.
                            _upgradeElement1.gameObject.SetActive(true);
                            _upgradeElement2.gameObject.SetActive(false);
                            break;
                        case EquipmentFullInfo.EquipmentDisplayType.Shield:
                            StartCoroutine(ShowParam(_upgradeElement1,
                                   armorIcon,
                                   "UpgradeHealth",
                                   string.Empty,
                                   fromInfo.ShieldHp,
                                   toInfo.ShieldHp,
                                   startParamOffset * startInfo.ShieldHp,
                                   topInfo.ShieldHp,
                                   upgradeEnded,
                                   advanceInnerValue));
                            _upgradeElement1.gameObject.SetActive(true);
                            _upgradeElement2.gameObject.SetActive(false);
                            break;
                        // Energy shields show both capacity and regeneration, so both elements are
                        // enabled and the window grows to the two-parameter height.
                        case EquipmentFullInfo.EquipmentDisplayType.EnergyShield:
                            StartCoroutine(ShowParam(_upgradeElement1,
                                   armorIcon,
                                   "UpgradeHealth",
                                   string.Empty,
                                   fromInfo.ShieldHp,
                                   toInfo.ShieldHp,
                                   startParamOffset * startInfo.ShieldHp,
                                   topInfo.ShieldHp,
                                   upgradeEnded,
                                   advanceInnerValue));
                            StartCoroutine(ShowParam(_upgradeElement2,
                                   regenIcon,
                                   "UpgradeShieldRegen",
                                   string.Empty,
                                   fromInfo.ShieldRegenRate,
                                   toInfo.ShieldRegenRate,
                                   startParamOffset * startInfo.ShieldRegenRate,
                                   topInfo.ShieldRegenRate,
                                   upgradeEnded,
                                   advanceInnerValue));
                            _upgradeElement1.gameObject.SetActive(true);
                            _upgradeElement2.gameObject.SetActive(true);
                            ResizeWindowVertical(_desiredItemUpdatePopupHeightWithTwoParameters);
                            break;
                        // Any other display type shows no new values and leaves element visibility
                        // as it was.
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true, and records the id, only when the type differs from the last one seen.
        /// Because _prevTypeId starts null, the first call returns true; a second call with the
        /// same TypeId returns false.
        /// </summary>
        private bool UpdateImage(IUpgradableItem from)
        {
            if (from.TypeId == _prevTypeId)
            {
                return false;
            }
            else
            {
                _prevTypeId = from.TypeId;
                return true;
            }
        }

        /// <summary>
        /// Checks run in a fixed order: upgrading, not upgradable, level too low, next rank, and
        /// otherwise ready. An item that is still upgrading therefore shows progress even if its
        /// next level would also be locked.
        /// </summary>
        private void StateReadyToUpgrade(IUpgradableItem from, IUpgradableItem to)
        {
            if (MenuContext.UpgradeController.IsUpgrading(from))
            {
                StateUpgradeInProgress(from, to);
                return;
            }
            if (!from.IsUpgradable)
            {
                StateMaximumUpgradeLevel(from, to);
                return;
            }
            // The requirement checked is that of the next level (to), not of the current one.
            if (Player.level < to.MinPlayerLevel)
            {
                StateNotEnoughLevel(from, to);
                return;
            }
            if (from.NextUpgradeRank)
            {
                StateNextRank(from, to);
                return;
            }
            NewUpgradableStateStart();
            UpdateUpgradeItemsParams(from, to, false, false);
            SetNameAndLevel(from, to.DisplayLevel, MenuContext.UpgradeController.IsUpgrading(from), false, false);
            _upgradesFull = false;

            _level.Set(from);
            // The tutorial target on the OK button gets a weapon or robot id matching the
            // next-level item, and SyncState applies it right away.
            TutorialTarget tt = okButton.GetComponent<TutorialTarget>();
            if ( tt != null )
            {
                if ( to is EquipmentFullInfo )
                {
                    tt.Id = "CONFIRM_UPGRADE_WEAPON";
                }
                else if ( to is MechFullInfo )
                {
                    tt.Id = "CONFIRM_UPGRADE_ROBOT";
                }

                tt.SyncState();
            }
            // The soft-currency cost is cast to int when the button is set, so a cost of 149.9
            // shows as 149.
            SetButtontBuyPrice(from.UpgradeSCCost, Price.CurrencyType.SOFT);
            // Shows the full upgrade duration, left aligned, in the single time label.
            SetTimeForUpgrade(from.UpgradeTime, true);
            _state = EPopupState.UpgradePopupStateReadyToUpgrade;
        }

        private void StateUpgradeInProgress(IUpgradableItem from, IUpgradableItem to)
        {
            TutorialTarget tt = okButton.GetComponent<TutorialTarget>();
            // The video-ad skip button is shown only when no tutorial arrow wants to point at the
            // OK button.
            if (tt == null || !tt.NeedAndAllowShowArrow())
            {
                _videoAdButton.SetActive(true);
                _videoAdButton.Refresh();
            }

            NewUpgradableStateStart();
            UpdateUpgradeItemsParams(from, to, false, false);
            SetNameAndLevel(from, to.DisplayLevel, MenuContext.UpgradeController.IsUpgrading(from), false, false);
            _upgradesFull = !from.IsUpgradable;

            _level.Set(from);
            // The first skip price comes from the item itself. SkipPriceCoroutine then recomputes
            // it every second from the remaining time.
            SetButtontSkipPrice(from.GetUpgradeSkipHCCost(), Price.CurrencyType.HARD);
            _buttonSkipPriceCoroutine = SkipPriceCoroutine();
            StartCoroutine(_buttonSkipPriceCoroutine);
            // This line is replaced at once: TimerShowUpgradeInProgress runs up to its first yield
            // when started, rewriting the labels with the remaining time if any is left.
            SetTimeForUpgrade(from.UpgradeTime, from.IsUpgradable);

            _upgradeElement1.ShowProgressIdleAnimation(true);
            _upgradeElement2.ShowProgressIdleAnimation(true);

            // Stops the handle that NewUpgradableStateStart stopped but left set, then stores the
            // new timer so it can be stopped later.
            StopTimer();
            _timerCoroutine = TimerShowUpgradeInProgress(from);
            StartCoroutine(_timerCoroutine);

            _state = EPopupState.UpgradePopupStateInProgress;
        }

        /// <summary>
        /// The title uses the maximum header, the button becomes a plain OK handled by the base
        /// window, and the time label is hidden.
        /// </summary>
        private void StateMaximumUpgradeLevel(IUpgradableItem from, IUpgradableItem to)
        {
            NewUpgradableStateStart();
            UpdateUpgradeItemsParams(from, to, false, false);
            SetNameAndLevel(from, to.DisplayLevel, MenuContext.UpgradeController.IsUpgrading(from), false, true);

            _level.Set(from);
            TutorialTarget tt = okButton.GetComponent<TutorialTarget>();
            if ( tt != null )
            {
                okButton.GetComponent<TutorialTarget>().Id = "CONFIRM_UPGRADE_ROBOT";
            }
            SetButtonOkAtMaximum();
            SetTimeForUpgrade(0, false);
            _state = EPopupState.UpgradePopupStateMaximumUpgradeLevel;
        }

        /// <summary>
        /// No stat bars are updated here. The OK button is hidden and replaced by a locked button
        /// that names the required level.
        /// </summary>
        private void StateNotEnoughLevel(IUpgradableItem from, IUpgradableItem to)
        {
            NewUpgradableStateStart();
            SetNameAndLevel(from, to.DisplayLevel, MenuContext.UpgradeController.IsUpgrading(from), false, false);
            _level.Set(from);
            TutorialTarget tt = okButton.GetComponent<TutorialTarget>();
            if ( tt != null )
            {
                okButton.GetComponent<TutorialTarget>().Id = "CONFIRM_UPGRADE_ROBOT";
            }
            SetButtontLevelLock(to.MinPlayerLevel);
            SetTimeForUpgrade(0, false);
            _state = EPopupState.UpgradePopupStateNotEnoughLevel;
        }

        /// <summary>
        /// Plays the level-up. The header and level-up text show to's level, and the bars animate
        /// with upgradeEnded set. The ProceedAnimation state makes OK clicks do nothing until
        /// SetButtonOkAfterUpgradeAnimation moves on to the advance state.
        /// </summary>
        private void StateAnimateProgress(IUpgradableItem from, IUpgradableItem to)
        {
            NewUpgradableStateStart();
            string libeleText = Localization.Localization.GetText("hangar/upgrade_completed_animation", true);
            levelUpTextLabel.text = string.Format(libeleText, to.DisplayLevel);

            UpdateUpgradeItemsParams(from, to, true, false);
            SetNameAndLevel(from, to.DisplayLevel, MenuContext.UpgradeController.IsUpgrading(from), true, false);

            _level.Set(from);
            StartCoroutine(SetButtonOkAfterUpgradeAnimation(from, to, progressAnimTime));
            _state = EPopupState.UpgradePopupStateProceedAnimation;
        }

        /// <summary>
        /// Same precedence as StateReadyToUpgrade, used after a finished upgrade. It hides the
        /// video button first and animates the bars with advanceInnerValue set.
        /// </summary>
        private void StateAdvanceToNextUpgradeLevel(IUpgradableItem from, IUpgradableItem to)
        {
            _videoAdButton.SetActive(false);

            if (MenuContext.UpgradeController.IsUpgrading(from))
            {
                StateUpgradeInProgress(from, to);
                return;
            }
            if (!from.IsUpgradable)
            {
                StateMaximumUpgradeLevel(from, to);
                return;
            }
            if (Player.level < to.MinPlayerLevel)
            {
                StateNotEnoughLevel(from, to);
                return;
            }
            if (from.NextUpgradeRank)
            {
                // Set only on this path, so _upgradesFull is true when a completed upgrade leads
                // straight into a rank promotion.
                _upgradesFull = true;
                StateNextRank(from, to);
                return;
            }
            NewUpgradableStateStart();
            UpdateUpgradeItemsParams(from, to, false, true);
            SetNameAndLevel(from, to.DisplayLevel, MenuContext.UpgradeController.IsUpgrading(from), false, false);
            _upgradesFull = false;

            _level.Set(from);
            TutorialTarget tt = okButton.GetComponent<TutorialTarget>();
            if ( tt != null )
            {
                okButton.GetComponent<TutorialTarget>().Id = "CONFIRM_UPGRADE_ROBOT";
            }
            SetButtontBuyPrice(from.UpgradeSCCost, Price.CurrencyType.SOFT);
            SetTimeForUpgrade(from.UpgradeTime, true);
            _state = EPopupState.UpgradePopupStateAdvanceToNextLevel;
        }

        /// <summary>
        /// Passes from as both ends so the bars show the current values with no upgrade preview.
        /// The button becomes the promote action handled in OnOKButtonClick.
        /// </summary>
        private void StateNextRank(IUpgradableItem from, IUpgradableItem to)
        {
            NewUpgradableStateStart();
            UpdateUpgradeItemsParams(from, from, false, false);
            SetNameAndLevel(from, to.DisplayLevel, MenuContext.UpgradeController.IsUpgrading(from), false, true);

            _level.Set(from);
            SetButtonOkAtPromote();
            SetTimeForUpgrade(0, false);
            _state = EPopupState.UpgradePopupStateNextRankUpgrade;
        }

        /// <summary>
        /// Resets the per-show flags before choosing the state. _startWithAnimation is cleared
        /// before use, so a later show starts from the ready-state checks instead of replaying the
        /// completion.
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();
            maximumPanelTransform.gameObject.SetActive(false);
            okButton.BaseButton.interactable = true;
            isOkButtonClicked = false;
            _activeUpdateAnimationsCount = 0;
            _upgradesFull = false;

            if (_startWithAnimation)
            {
                _startWithAnimation = false;
                SuccessFinishUpgradeItem(_selectedItem, _selectedItem.CloneNextLevel());
            }
            else
            {
                StateReadyToUpgrade(_selectedItem, _selectedItem.CloneNextLevel());
            }

            MailMessenger.Subscribe(this);
        }

        /// <summary>
        /// Unsubscribes before base handling so no ItemUpdatedMessage reaches a hidden popup
        /// through this subscription.
        /// </summary>
        public override void OnHide()
        {
            MailMessenger.Unsubscribe(this);
            base.OnHide();
        }

        /// <summary>
        /// Adds two upgrade elements from the same resource to infoPanel. ClearParams empties the
        /// panel again when the popup closes.
        /// </summary>
        public void Init()
        {
            _upgradeElement1 = infoPanel.AddElement("UI/InfoElements/ItemUpgradeInfoElement") as UpgradeInfoPanelElement;
            if (_upgradeElement1 == null)
                return;
            _upgradeElement2 = infoPanel.AddElement("UI/InfoElements/ItemUpgradeInfoElement") as UpgradeInfoPanelElement;
            if (_upgradeElement2 == null)
                return;
        }

        #region Public interface

        public IUpgradableItem GetSelectedItem()
        {
            return _selectedItem;
        }

        /// <summary>
        /// Mech popups show two bars, so the window gets the mech height right after creation.
        /// </summary>
        public static UpgradePopup CreateMechUpgradePopup(MechFullInfo from,
                                                          string source,
                                                          System.Action onClose,
                                                          bool startWithAnimation,
                                                          bool asPopup)
        {
            UpgradePopup popup = CreateUpgradePopup(from, source, onClose, startWithAnimation, asPopup);
            popup.ResizeWindowVertical(popup.desiredMechUpdatePopupHeight);
            return popup;
        }

        /// <summary>
        /// Equipment starts at the one-parameter height; UpdateUpgradeItemsParams grows it for
        /// energy shields.
        /// </summary>
        public static UpgradePopup CreateEquipUpgradePopup(EquipmentFullInfo from,
                                                           string source,
                                                           System.Action onClose,
                                                           bool startWithAnimation,
                                                           bool asPopup)
        {
            UpgradePopup popup = CreateUpgradePopup(from, source, onClose, startWithAnimation, asPopup);
            popup.ResizeWindowVertical(popup._desiredItemUpdatePopupHeightWithOneParameter);
            return popup;
        }

        /// <summary>
        /// OnShow reads _selectedItem and _startWithAnimation, and ChooseBehaviour reads
        /// _useFinishedBehaviur, so the factory sets them before anything else uses the instance.
        /// Init runs last, after Bind has registered onClose.
        /// </summary>
        protected static UpgradePopup CreateUpgradePopup(IUpgradableItem from,
                                                         string source,
                                                         System.Action onClose,
                                                         bool startWithAnimation,
                                                         bool asPopup)
        {
            UpgradePopup popup = UIUtils.InstantinateElement("UI/Popups/UpgradePopup").GetComponent<UpgradePopup>();
            popup._selectedItem = from;
            popup._useFinishedBehaviur = asPopup;
            popup._startWithAnimation = startWithAnimation;
            popup.Bind(null, null, null, onClose);
            popup._sourceUI = source;
            popup.Init();
            return popup;
        }
        #endregion

        #region IMailSubscriber

        /// <summary>
        /// Reacts only to messages for the selected item's Id. For example, stored level 3 and
        /// message level 4 play the completion animation from 3 to 4. A message still at level 3
        /// with 120 seconds left replaces the stored item and restarts the countdown from its time.
        /// </summary>
        public void MailReceived(ItemUpdatedMessage message)
        {
            if (message.Item.Id.Equals(_selectedItem.Id))
            {
                int fromLevel = _selectedItem.Level;
                int toLevel = message.Item.Level;
                if (fromLevel < toLevel)
                {
                    // A popup that is not active cannot run coroutines, so it closes instead of
                    // animating.
                    if (isActiveAndEnabled)
                    {
                        SuccessFinishUpgradeItem(_selectedItem, message.Item);
                    }
                    else
                    {
                        ForceCose();
                    }
                }
                else if (message.Item.UpgradeRestTimeSec > 0f)
                {
                    _selectedItem = message.Item;
                    StopTimer();
                    _timerCoroutine = TimerShowUpgradeInProgress(_selectedItem);
                    StartCoroutine(_timerCoroutine);
                }
            }
        }

        #endregion

        #region view functions
        private void ResizeWindowVertical(float newSize)
        {
            backTopPanel.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, newSize);
        }

        /// <summary>
        /// Header precedence: in progress or just finished first, then maximum, then the default
        /// upgrade header. The maximum format takes only the colorized name, the others take name
        /// and level.
        /// </summary>
        private void SetNameAndLevel(IUpgradableItem item, int level, bool isUpgrading, bool isEnded, bool maximum)
        {
            string name = PromotionUtils.GetRankNameColorizedString(item.Rank, item.Name);
            string message = Localization.Localization.GetText("hangar/upgrade_dialog_header");
            if (isUpgrading || isEnded)
            {
                message = Localization.Localization.GetText("hangar/upgrade_in_progress_header");
                message = string.Format(message, name, level);
            }
            else if (maximum)
            {
                message = Localization.Localization.GetText("hangar/upgrade_max_header");
                message = string.Format(message, name);
            }
            else
            {
                message = string.Format(message, name, level);
            }
            itemNameLabel.text = message;
        }

        /// <summary>
        /// All of this is skipped when timeLabel is unassigned. When visible, the title and the
        /// formatted duration sit in one left-aligned label, and the separate label is cleared.
        /// </summary>
        private void SetTimeForUpgrade(float remainSeconds, bool visible)
        {
            if (timeLabel != null)
            {
                if (visible)
                {
                    timeLabel.alignment = TextAnchor.MiddleLeft;
                    string timeTitle = Localization.Localization.GetText("hangar/upgrade_time");
                    timeLabel.text = FontColor.GetDarkBlueGreen(timeTitle + "<size=18> " + UIUtils.GetStringForSeconds(remainSeconds) + "</size>");
                    separateTimeLabel.text = string.Empty;
                }
                else
                {
                    timeLabel.text = string.Empty;
                    separateTimeLabel.text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Keeps the flag and the waiting animation in step; Close and ShowParam both read the
        /// flag.
        /// </summary>
        private void WaitForServerResponse(bool isWait)
        {
            _waitForServerResponse = isWait;
            waitForserverResponseAnimation.gameObject.SetActive(isWait);
        }

        /// <summary>
        /// Blocking is ignored in the maximum and next-rank states, so animations or waits there
        /// never disable the OK or promote button. Blocking also hides the button's complex state
        /// group.
        /// </summary>
        private void BlockOkButton(bool isBlocked)
        {
            if (_state != EPopupState.UpgradePopupStateMaximumUpgradeLevel)
            {
                if (_state != EPopupState.UpgradePopupStateNextRankUpgrade)
                {
                    okButton.BaseButton.interactable = !isBlocked;
                    okButton.ComplexStateGroup.SetActive(!isBlocked);
                }
            }
        }

        /// <summary>
        /// Shows the maximum panel and turns the button into a plain OK with no transition and the
        /// no-price icon.
        /// </summary>
        private void SetButtonOkAtMaximum()
        {
            if (okButton != null)
            {
                maximumTextLabel.text = Localization.Localization.GetText("hangar/upgrade_max", true);
                okButton.SetToSimpleState(Localization.Localization.GetText("OK", true));
                maximumPanelTransform.gameObject.SetActive(true);
                okButton.BaseButton.transition = Selectable.Transition.None;
                ChangeIconById.Change("noPrice", okButton.gameObject);
                okButton.BaseButton.interactable = false;
                okButton.BaseButton.interactable = true;
            }
        }

        /// <summary>
        /// Reuses the maximum panel for the promotion notice and switches the button to the rank-up
        /// label with the price icon.
        /// </summary>
        private void SetButtonOkAtPromote()
        {
            if (okButton != null)
            {
                maximumTextLabel.text = Localization.Localization.GetText("feature/promote/available", true);
                maximumPanelTransform.gameObject.SetActive(true);
                okButton.SetToSimpleState(Localization.Localization.GetText("feature/promote/rankup", true));
                okButton.BaseButton.transition = Selectable.Transition.None;
                ChangeIconById.Change("price", okButton.gameObject);
                okButton.BaseButton.interactable = false;
                okButton.BaseButton.interactable = true;
            }
        }

        private void SetButtontBuyPrice(float price, Price.CurrencyType type)
        {
            if (okButton != null)
            {
                okButton.SetToPriceState(Localization.Localization.GetText("hangar/button_upgrade", true), (int)price, type);
                ChangeIconById.Change("price", okButton.gameObject);
            }
        }

        private void SetButtontSkipPrice(float price, Price.CurrencyType type)
        {
            if (okButton != null)
            {
                okButton.SetToPriceState(Localization.Localization.GetText("hangar/button_skip", true), (int)price, type);
                ChangeIconById.Change("price", okButton.gameObject);
            }
        }

        /// <summary>
        /// Hides the real OK button and puts a locked-button instance at the same parent, position
        /// and scale, with text formatted from the required level. Each call creates a new
        /// instance.
        /// </summary>
        private void SetButtontLevelLock(int level)
        {
            if (okButton != null)
            {
                okButton.gameObject.SetActive(false);
                GameObject prefab = (GameObject)Resources.Load(_lockedButtonPrefabPath);
                prefab = Instantiate(prefab);

                ButtonForPopupParameters buttonForPopupParameters = new ButtonForPopupParameters();
                buttonForPopupParameters.Text = Localization.Localization.GetFormattedText(_levelTooLowTag, level);

                prefab.GetComponent<ButtonForPopup>().Set(buttonForPopupParameters);
                prefab.transform.parent = okButton.transform.parent;
                prefab.transform.position = okButton.transform.position;
                prefab.transform.localScale = okButton.transform.localScale;
            }
        }

        /// <summary>
        /// Empties infoPanel, including the elements Init added.
        /// </summary>
        private void ClearParams()
        {
            infoPanel.Clear();
        }

        /// <summary>
        /// Stores the server's item, then restarts the progress timer from it after
        /// StateUpgradeInProgress has already set up the in-progress view.
        /// </summary>
        private void SuccessStartUpgradeItem(IUpgradableItem from, IUpgradableItem to)
        {
            _selectedItem = from;
            StateUpgradeInProgress(from, to);
            StopTimer();
            _timerCoroutine = TimerShowUpgradeInProgress(from);
            StartCoroutine(_timerCoroutine);
        }

        /// <summary>
        /// The animation runs with the old item as from; _selectedItem moves to the new level only
        /// afterwards, so later clicks, timers and mail comparisons use the upgraded item.
        /// </summary>
        private void SuccessFinishUpgradeItem(IUpgradableItem from, IUpgradableItem to)
        {
            StopTimer();
            WaitForServerResponse(false);
            StateAnimateProgress(from, to);
            _selectedItem = to;
        }

        private void StopTimer()
        {
            if (_timerCoroutine != null)
            {
                StopCoroutine(_timerCoroutine);
                _timerCoroutine = null;
            }
        }

        /// <summary>
        /// While a request is pending the popup stays open behind the loading splash; the request
        /// callbacks hide the splash. Otherwise the timer stops and the panel is cleared before the
        /// base close.
        /// </summary>
        public override void Close()
        {
            if (_waitForServerResponse)
            {
                MenuContext.CoreGameUI.ShowLoadingSplash(true);
                return;
            }
            else
            {
                StopTimer();
                ClearParams();
                base.Close();
            }
        }

        /// <summary>
        /// Clears the wait flag first so Close cannot be held open by a pending request.
        /// </summary>
        public void ForceCose()
        {
            WaitForServerResponse(false);
            Close();
        }

        /// <summary>
        /// Unsubscribes again in case OnHide did not run, and releases both ad holders so their
        /// callbacks see the holder gone.
        /// </summary>
        public override void OnDestroy()
        {
            MailMessenger.Unsubscribe(this);
            Holder.SafeRelease(ref _upgradeByVideoHolder);
            Holder.SafeRelease(ref _showAdHolder);
            base.OnDestroy();
        }

        /// <summary>
        /// Shows a rewarded ad. On success it asks the upgrade controller to upgrade by video; its
        /// callbacks return early once the holder is no longer valid. A failed request re-enables
        /// the video button, while an ad failure shows a buttonless dialog with the error text.
        /// </summary>
        public void OnSkipByAdClick()
        {
            _showAdHolder = PlayerContext.AdsService.ShowAd(
                    VideoAdInGame.UpgradePopupProgress,
                    () =>
                    {
                        _upgradeByVideoHolder = MenuContext.UpgradeController.UpgardeByVideo(
                            _selectedItem,
                            VideoAdInGame.UpgradePopupProgress,
                            (item) =>
                            {
                                if (!Holder.SafeCheck(_upgradeByVideoHolder))
                                {
                                    return;
                                }

                                Holder.SafeRelease(ref _upgradeByVideoHolder);
                            },
                            (status, code, message) =>
                            {
                                if (!Holder.SafeCheck(_upgradeByVideoHolder))
                                {
                                    return;
                                }

                                Holder.SafeRelease(ref _upgradeByVideoHolder);
                                _videoAdButton.Refresh();
                            });
                    },
                    (result) =>
                    {
                        var popupParams = new UniversalPopupParameters();
                        popupParams.DialogType = UniversalPopupParameters.PopupType.Dialog;
                        popupParams.MainText = Localization.Localization.GetText(VideoAdErrorTag);
                        popupParams.HideButton = true;
                        UniversalPopup.Create(popupParams);
                        _videoAdButton.Refresh();
                    });
        }

        #endregion
        #region timer
        /// <summary>
        /// Reads _selectedItem on every tick, so it follows the item replaced by MailReceived. It
        /// ends once the remaining time reaches zero, and leaves the price alone while a request is
        /// pending.
        /// </summary>
        private IEnumerator SkipPriceCoroutine()
        {
            while (true)
            {
                float time = _selectedItem.UpgradeRestTimeSec;
                if (time <= 0f)
                {
                    break;
                }
                if (!_waitForServerResponse)
                {
                SetButtontSkipPrice(UIUtils.GetSkipUpgradeCost(time), Price.CurrencyType.HARD);
                }
                yield return new WaitForSeconds(1f);
            }
        }

        /// <summary>
        /// Runs the full upgrade time down to zero in about animTime seconds. The rate dt is
        /// UpgradeTime / animTime per second, and each frame subtracts dt × deltaTime. For example,
        /// 3600 s over 0.4 s gives 9000 per second, or 150 per frame at 60 fps, about 24 frames. A
        /// zero UpgradeTime skips the loop.
        /// </summary>
        IEnumerator TimerShowUpgradeComplete(IUpgradableItem upgradableItem, float animTime)
        {
            if (timeLabel != null && upgradableItem != null)
            {
                float remainTime = upgradableItem.UpgradeTime;
                float dt = remainTime / animTime;
                while (remainTime > 0f)
                {
                    string remainTimeText = Localization.Localization.GetText("hangar/upgrade_time_remaining");
                    string secondsString = UIUtils.GetFullStringForSeconds(remainTime);
                    timeLabel.alignment = TextAnchor.MiddleCenter;
                    timeLabel.text = FontColor.GetDarkBlueGreen(remainTimeText);
                    separateTimeLabel.text = secondsString;
                    float dt2 = dt * Time.deltaTime;
                    remainTime -= dt2;
                    yield return null;
                }
            }
            // Clears both labels and its own handle when done, so StopTimer later has nothing to
            // stop.
            if (timeLabel != null)
            {
                timeLabel.text = string.Empty;
            }
            separateTimeLabel.text = string.Empty;
            _timerCoroutine = null;
        }

        /// <summary>
        /// Polls the passed item's remaining time once a second. At zero or below it clears the
        /// labels, blocks OK and plays the completion toward the item's next-level clone. The item
        /// is captured here, which is why MailReceived restarts this coroutine with a new item.
        /// </summary>
        IEnumerator TimerShowUpgradeInProgress(IUpgradableItem upgradableItem)
        {
            if (timeLabel != null && upgradableItem != null)
            {
                while (true)
                {
                    float remainTime = upgradableItem.UpgradeRestTimeSec;
                    if (remainTime <= 0f)
                    {
                        break;
                    }
                    string remainTimeText = Localization.Localization.GetText("hangar/upgrade_time_remaining");
                    string secondsString = UIUtils.GetFullStringForSeconds(remainTime);
                    timeLabel.alignment = TextAnchor.MiddleCenter;
                    timeLabel.text = FontColor.GetDarkBlueGreen(remainTimeText);       
                    separateTimeLabel.text = secondsString;
                    yield return new WaitForSeconds(1f);
                }
            }
            if (timeLabel != null)
            {
                timeLabel.text = string.Empty;
            }
            separateTimeLabel.text = string.Empty;
            _timerCoroutine = null;
            // Blocks the button before the completion. The completion's ShowParam animations
            // unblock it when they end.
            BlockOkButton(true);
            if (upgradableItem != null)
            {
                SuccessFinishUpgradeItem(upgradableItem, upgradableItem.CloneNextLevel());
            }
        }

        #endregion

        /// <summary>
        /// Fast countdown first, then the frame and level-up animations, then the advance state for
        /// the new item and its next level. Until that last step _state stays ProceedAnimation, so
        /// clicks during the sequence do nothing.
        /// </summary>
        IEnumerator SetButtonOkAfterUpgradeAnimation(IUpgradableItem from, IUpgradableItem to, float animTime)
        {
            StopTimer();
            var sounds = UISoundsController.instance;
            if (sounds != null)
            {
                sounds.PlaySound(UISounds.UpgradeSkipSound);
            }

            _timerCoroutine = TimerShowUpgradeComplete(from, animTime);
            yield return StartCoroutine(_timerCoroutine);
            okButtonFrameAnimation.Play("buttonFrameAnimation");
            if (sounds != null)
            {
                sounds.PlaySound(UISounds.UpgradeSkipResult);
            }

            levelUpAnimator.Play("LevelupAnimation");
            StateAdvanceToNextUpgradeLevel(to, to.CloneNextLevel());
            // Checks the pre-upgrade item: if it could not be upgraded further, both bars are set
            // to their maximum after the advance state has filled them.
            if (!from.IsUpgradable)
            {
                _upgradeElement1.SetMaximumValue();
                _upgradeElement2.SetMaximumValue();
            }
        }
    }
}
