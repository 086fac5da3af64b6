/*
 * Controls the equipment screen: a snapping horizontal strip of stacks, plus the stats, tags,
 * sell, paging and view-mode controls for the selected stack. OnRegister wires the data group,
 * scroll rect, scrollbar, tabs and buttons. Drags and paging lock the controls and fade them out.
 * OnSnapEnd, or a finished smooth scroll, unlocks them and reruns SelectItem for the index the
 * strip landed on. Brief mode shows every stack and lets the content take raycasts. Detailed mode
 * shows only the selected stack and pages by resetting the data instead of scrolling. User actions
 * leave through the signals as items of the selected stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using frame8.Logic.Misc.Visual.UI.MonoBehaviours;
using GameUI;
using Game.Localization;
using MVCS.View.EquipmentStrip.Model;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using strange.extensions.mediation.impl;
using UI_2._0.General.TabButtons;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace MVCS.View.EquipmentStrip
{
    public class EquipmentView<TData> : ScreenPartView, IEquipmentView
    where TData : class, IUpgradableItem, IHaveTags, IHaveStats
    {
        /// <summary>
        /// These are the caption keys for the view-mode button. The caption names the other mode,
        /// the one a click would switch to.
        /// </summary>
        private const string WeaponlistDetailedModeKey = "weaponlist/in_details";
        private const string WeaponlistBriefModeKey = "weaponlist/briefly";

        public readonly Signal OnBack = new Signal();
        public readonly Signal<IUpgradableItem> OnBuyItem = new Signal<IUpgradableItem>();
        public readonly Signal<IUpgradableItem> OnUpgradeItem = new Signal<IUpgradableItem>();
        public readonly Signal<IUpgradableItem> OnSellItem = new Signal<IUpgradableItem>();
        public readonly Signal<IUpgradableItem> OnEquipItem = new Signal<IUpgradableItem>();
        public readonly Signal<EquipmentStripViewMode> OnTabChanged = new Signal<EquipmentStripViewMode>();

        public EquipmentStripViewMode StripViewMode { get; private set; }
        public EquipmentViewMode DetailsViewMode { get; private set; }

        /// <summary>
        /// The selection lives in the scroll rect's snapping target. During a snap, reading it
        /// gives the index being snapped to, not the one currently shown.
        /// </summary>
        public int SelectedIndex
        {
            get { return ScrollRect.SnappingToIndex; }
            set { ScrollRect.SnappingToIndex = value; }
        }

        public EquipmentStack SelectedEquipment
        {
            // Null when the index is out of range, for example on an empty strip.
            get { return EquipmentDataGroup.GetItem(SelectedIndex); }
        }

        [SerializeField]
        private EquipmentStripConfig _equipmentStripConfig;
        /// <summary>
        /// These objects are shown only while the strip has stacks. SetData toggles them.
        /// </summary>
        [SerializeField]
        private List<GameObject> _hideWhenIsEmpty;

        protected virtual Button BackButton
        {
            get { return _.GetComponent<Button>("#buttons#backButton"); }
        }

        protected virtual EquipmentButtonsWidget ButtonsWidget
        {
            get { return _.RequireLinks<EquipmentButtonsWidget>("#buttons"); }
        }

        protected ItemNameAndLevelBlock MechNameLabel
        {
            get { return _.GetComponent<ItemNameAndLevelBlock>("#mechName"); }
        }

        protected Text SlotTypeLabel
        {
            get { return _.GetComponent<Text>("#mechName#mechSlotType"); }
        }

        protected TabsWidget Tabs
        {
            get { return _.GetComponent<TabsWidget>("#tabs"); }
        }

        private EquipmentStripDataGroup EquipmentDataGroup
        {
            get { return _.RequireLinks<EquipmentStripDataGroup>("#equipmentDataGroup"); }
        }

        private EquipmentStatsWidgets StatsWiget
        {
            get { return _.GetComponent<EquipmentStatsWidgets>("#controls#stats"); }
        }

        private Text ItemCountLabel
        {
            get { return _.GetComponent<Text>("#controls#itemcount#value"); }
        }

        private GameObject SellButton
        {
            get { return _.GetGameObject("#controls#sellButton"); }
        }

        private EquipmentTagsWidget TagsWidget
        {
            get { return _.GetComponent<EquipmentTagsWidget>("#controls#tags"); }
        }

        private Button PagingButtonLeft
        {
            get { return _.GetComponent<Button>("#leftArrowButton"); }
        }

        private Button PagingButtonRight
        {
            get { return _.GetComponent<Button>("#rightArrowButton"); }
        }

        private Button ChangeViewModeButton
        {
            get { return _.GetComponent<Button>("#controls#viewmodeButton"); }
        }

        private CanvasGroup ContentCanvasGroup
        {
            get { return _.GetComponent<CanvasGroup>("#equipmentDataGroup#content"); }
        }

        private CanvasGroup ControlsCanvasGroup
        {
            get { return _.GetComponent<CanvasGroup>("#controls"); }
        }

        private OneTouchScrollbar ScrollBar
        {
            get { return _.GetComponent<OneTouchScrollbar>("#scrollBar"); }
        }
        private ScrollbarFixer8 ScrollBarFixer
        {
            get { return _.GetComponent<ScrollbarFixer8>("#scrollBar"); }
        }

        private SnappedScrollRect ScrollRect
        {
            get { return _.GetComponent<SnappedScrollRect>("#equipmentDataGroup"); }
        }

        private Text ChangeViewModeButtonCaption
        {
            get { return _.GetComponent<Text>("#controls#viewmodeButton#equipmentmode"); }
        }

        protected override void OnRegister()
        {
            base.OnRegister();

            // The data group and the scroll rect share the same config. The group needs it for the
            // shading curves.
            EquipmentDataGroup.Config = _equipmentStripConfig;
            ScrollRect.Config = _equipmentStripConfig;

            // Each renderer subscribes to clicks for this view's lifetime. It also starts in the
            // group's current lock state, so a renderer created mid-drag stays locked.
            EquipmentDataGroup.SetupItem(x =>
            {
                x.OnItemClicked
                    .MapListener(ItemClickedHandler)
                    .DisposeWith(this);

                x.LockItemButton(EquipmentDataGroup.LockItemButtons);
            });

            // This plain event subscription is removed by hand in OnRemove.
            EquipmentDataGroup.ScrollAdapter.OnSmoothScrollComplete += SmoothScrollCompleteHandler;

            BackButton
                .onClick.MapListener(OnBack.Dispatch)
                .DisposeWith(this);

            // Flips the mode by taking 1 minus its int value. With mode values of 0 and 1, each
            // click swaps them.
            ChangeViewModeButton
                .onClick.MapListener(() => UpdateViewMode((EquipmentViewMode)(1 - (int)DetailsViewMode)))
                .DisposeWith(this);

            ScrollRect.OnDragBegin.MapListener(OnDragBegin).DisposeWith(this);
            ScrollRect.OnSnapEnd.MapListener<int>(OnSnapEnd).DisposeWith(this);

            ScrollRect.OnScrollbarDragBegin.MapListener(OnScrollBarDragBegin).DisposeWith(this);
            ScrollRect.OnScrollEvent.MapListener(OnScrollEvent).DisposeWith(this);
            // Both strip scrolling and scrollbar dragging refresh item shading.
            ScrollBar.OnDragEvent.MapListener(OnScrollEvent).DisposeWith(this);

            // Added with AddListener and removed in OnRemove, not through DisposeWith.
            Tabs.OnTabSelected.AddListener(OnTabsChanged);

            PagingButtonLeft
                .onClick.MapListener(() => ChangePageHandler(Direction.Prev))
                .DisposeWith(this);

            PagingButtonRight
                .onClick.MapListener(() => ChangePageHandler(Direction.Next))
                .DisposeWith(this);

            SetDetailsMode(EquipmentViewMode.Brief);

            Input.multiTouchEnabled = false; //For reducing the number of errors on scrolling by two fingers
        }

        public void OnItemBuy()
        {
            OnBuyItem.Dispatch(SelectedEquipment.First);
        }

        public void OnItemSell()
        {
            // Selling prefers the stack's item whose BalanceName is Default and falls back to the
            // first item. Items without a balance name never match.
            var item = SelectedEquipment.Equipment.Find(x => (x as IHaveBalanceName).May(y => y.BalanceName) == BalanceNames.Default) ?? SelectedEquipment.Equipment.First();
            OnSellItem.Dispatch(item);
        }

        public void OnItemEquip()
        {
            // Nothing is dispatched when there is no selected stack.
            SelectedEquipment.May(x => OnEquipItem.Dispatch(x.First));
        }

        public void OnItemUpgrade()
        {
            // Upgrading prefers the item whose BalanceName is Old and falls back to the first
            // item.
            var item = SelectedEquipment.Equipment.Find(x => (x as IHaveBalanceName).May(y => y.BalanceName) == BalanceNames.Old) ?? SelectedEquipment.Equipment.First();
            OnUpgradeItem.Dispatch(item);
        }

        public override void Unsuspend()
        {
            base.Unsuspend();

            // If a drag was in progress, resuming settles the strip on the nearest item and runs
            // the snap-end handling. That clears the locks and the fade.
            HandleInterruptedScrollAction();
        }

        public virtual void SelectItem(EquipmentStack selected)
        {
            int index = EquipmentDataGroup.Data.IndexOf(selected);
            SelectedIndex = index;
            CenterOn(index);

            // A first item that is not a TData gives null, and SetupButtons and SetupItem then
            // skip their item-specific work.
            var upgradable = selected.First as TData;
            SetupButtons(upgradable, StripViewMode);
            // The left arrow shows only when a stack precedes the selection, and the right only
            // when one follows. With three stacks at index 2, only the left arrow shows.
            SetupPagingButtons(index > 0, index < EquipmentDataGroup.Data.Count - 1);
            SetupItem(upgradable, selected.InStorageCount);
            // Reapplying the current mode re-hides or re-shows stacks around the new selection and
            // recentres.
            UpdateViewMode(DetailsViewMode);
        }

        protected void SetupButtons(TData concreteItem, EquipmentStripViewMode stripViewMode = EquipmentStripViewMode.Shop)
        {
            if (concreteItem != null)
            {
                UpdateButtons(concreteItem, stripViewMode);
            }
        }

        /// <summary>
        /// A hook for subclasses that does nothing here. SetupButtons calls it only with a non-null
        /// item.
        /// </summary>
        protected virtual void UpdateButtons(TData stack, EquipmentStripViewMode stripViewMode)
        {
        }

        public void ResetData()
        {
            EquipmentDataGroup.ResetData();
        }

        public void InitTabs()
        {
            Tabs.Initialize();
        }

        private bool _storageTabLocked;

        /// <summary>
        /// The flag is remembered so that SetAllTabEnabled can re-lock tab 0 after it re-enables
        /// all tabs.
        /// </summary>
        public void LockStorageTab()
        {
            Tabs.DisableTab(0);
            _storageTabLocked = true;
        }

        public void UpdateViewMode(EquipmentViewMode viewMode)
        {
            DetailsViewMode = viewMode;
            bool showAll = DetailsViewMode == EquipmentViewMode.Brief;
            // Brief shows every stack and Detailed shows only the selected one. The flags are
            // written onto the stacks before the group is reset.
            ChangeItemsVisibility(SelectedIndex, showAll);
            ResetData();
            SetDetailsMode(DetailsViewMode);
            CenterOn(SelectedIndex);
        }

        public void SetData(List<EquipmentStack> equipmentStacks)
        {
            EquipmentDataGroup.SetData(equipmentStacks);

            // With one stack or none there is nothing to scroll. Scrolling is locked and the
            // scrollbar is disabled and hidden.
            var enoughToScroll = (equipmentStacks.Count > 1);
            ScrollRect.LockScroll = !enoughToScroll;
            ScrollBar.enabled = enoughToScroll;
            ScrollBar.TrySetActive(enoughToScroll);
            ScrollBarFixer.enabled = enoughToScroll;

            var isEmpty = equipmentStacks.IsNullOrEmpty();
            _hideWhenIsEmpty.ForEach(x => x.SetActive(!isEmpty));
        }

        public void SetupTab(EquipmentStripViewMode viewMode)
        {
            StripViewMode = viewMode;
            // Only mode 0 maps to tab 0; every other mode maps to tab 1.
            Tabs.SelectTab(viewMode == 0 ? 0 : 1);
        }
        
        private void HandleInterruptedScrollAction()
        {
            // Acts only after OnDragBegin has set _isScrolling. A scrollbar drag does not set it.
            if (!_isScrolling) return;
            ScrollRect.StopToNearest();
            OnSnapEnd(ScrollRect.SnappingToIndex);
        }

        private bool _isScrolling;

        private void OnSnapEnd(int itemIndex)
        {
            // A snap end that arrives while the finger is still dragging is ignored, so the
            // controls stay locked.
            if (ScrollRect.Dragging) return;
            
            // Undoes the locks set by OnDragBegin or ChangePageHandler. LockButtons(false) does
            // not restore the paging arrows; the SelectItem call below does.
            EquipmentDataGroup.LockItemButtons = false;
            ScrollRect.BlockSnapping = false;
            _isScrolling = false;

            SelectedIndex = itemIndex;
            LockButtons(false);
            LockScrollBar(false);
            SelectItem(EquipmentDataGroup.Data[itemIndex]);
            ScrollRect.enabled = true;
            SetFade(false);
        }

        private void SetAllTabEnabled(bool isEnabled)
        {
            Tabs.SetTabsInteractable(isEnabled);
            // Tabs turn transparent while they are disabled.
            Tabs.SetTabsTransparent(!isEnabled);
            if (_storageTabLocked)
            {
                Tabs.SetTabLock(0, _storageTabLocked);
            }
        }

        private void LockScrollBar(bool needLock)
        {
            ScrollBar.enabled = !needLock;
            ScrollBar.interactable = !needLock;
            ScrollRect.LockScrollBar = needLock;
        }
        
        private bool _widgetsFaded;
        private void SetFade(bool isFadeOut)
        {
            // A fade-in runs only after a fade-out, so repeated unlocks do not restart it.
            if (!_widgetsFaded && !isFadeOut) return;

            DOTween.Kill(gameObject);
            _widgetsFaded = isFadeOut;
            // A fade-out starts from the current alpha, so it continues smoothly from a
            // half-finished fade-in. A fade-in always starts from 0.
            float storage = isFadeOut ? ControlsCanvasGroup.alpha : 0;
            float toValue = isFadeOut ? 0 : 1;
            DOTween.To(() => storage, x => storage = ControlsCanvasGroup.alpha = x, toValue, _equipmentStripConfig.WidgetsFadeDuration).SetEase(Ease.OutCubic);
        }

        private void OnScrollBarDragBegin()
        {
            // Disables the scroll rect component while the scrollbar is dragged. OnSnapEnd turns
            // it back on.
            ScrollRect.enabled = false;
            LockButtons(true);
            SetFade(true);
        }

        private void OnDragBegin()
        {
            _isScrolling = true;
            LockScrollBar(true);
            LockButtons(true);
            // Item buttons stay locked until OnSnapEnd, so a drag cannot also count as a click.
            EquipmentDataGroup.LockItemButtons = true;
            SetFade(true);
        }

        private void ItemClickedHandler(EquipmentStack stack)
        {
            int stackIndex = EquipmentDataGroup.Data.IndexOf(stack);

            if (stackIndex != SelectedIndex)
            {
                // A click on any stack other than the selected one moves only one step toward it.
                // Clicking index 4 while 1 is selected goes to 2.
                Direction direction = stackIndex > SelectedIndex ? Direction.Next : Direction.Prev;
                ChangePageHandler(direction);
            }
        }

        private void ChangePageHandler(Direction direction)
        {
            int nextIndex = SelectedIndex + (int)direction;
            bool notEnoughItems = nextIndex < 0 || nextIndex > EquipmentDataGroup.DataItemCount;
            // Paging is ignored while the strip is being dragged or a drag scroll is still
            // settling.
            if (notEnoughItems || ScrollRect.Dragging || _isScrolling)
            {
                return;
            }

            // Snapping is blocked so the snap logic does not compete with the paging move.
            // SmoothScrollCompleteHandler or SetDetailsMode clears the block again.
            ScrollRect.BlockSnapping = true;
            LockButtons(true);
            LockScrollBar(true);
            
            // In Detailed mode, only the current and the next stack swap visibility. The strip
            // jumps there and finishes at once through OnSnapEnd, without animation.
            if (DetailsViewMode == EquipmentViewMode.Detailed)
            {
                ShowHideItem(SelectedIndex, false);
                ShowHideItem(nextIndex, true);
                ResetData();
                CenterOn(nextIndex);
                SelectedIndex = nextIndex;
                OnSnapEnd(SelectedIndex);
            }
            else
            {
                // In Brief mode the move is animated, and completion arrives in
                // SmoothScrollCompleteHandler.
                SetFade(true);
                ScrollTo(nextIndex);
            }
        }

        private void ChangeItemsVisibility(int selectedIndex, bool showAll = false)
        {
            for (int i = 0; i < EquipmentDataGroup.DataItemCount; i++)
            {
                ShowHideItem(i, showAll || selectedIndex == i);
            }
        }

        private void ShowHideItem(int index, bool visible)
        {
            // GetItem returns null for an index out of range, so such an index is ignored.
            EquipmentDataGroup.GetItem(index).May(x => x.Visible = visible);
        }

        private void OnTabsChanged(int idx)
        {
            // The tab index is cast straight to the mode, which mirrors SetupTab for tabs 0 and 1.
            StripViewMode = (EquipmentStripViewMode)idx;
            OnTabChanged.Dispatch(StripViewMode);
        }

        private void SmoothScrollCompleteHandler(int itemIndex)
        {
            SelectedIndex = itemIndex;
            ScrollRect.BlockSnapping = false;
            OnSnapEnd(itemIndex);
        }

        private void OnScrollEvent()
        {
            EquipmentDataGroup.UpdateItemsShading();
        }

        private void ScrollTo(int index)
        {
            EquipmentDataGroup.SmoothCenterOn(index, _equipmentStripConfig.PagingScrollTime);
        }

        private void SetDetailsMode(EquipmentViewMode mode)
        {
            ScrollRect.BlockSnapping = false;
            StatsWiget.SwitchMode(mode);
            TagsWidget.SwitchMode(mode);
            // The scrollbar shows only in Brief mode with more than one stack.
            ScrollBar.TrySetActive(mode == EquipmentViewMode.Brief && EquipmentDataGroup.DataItemCount > 1);
            ChangeViewModeButtonCaption.TrySetText(Localization.GetText(mode == EquipmentViewMode.Detailed
                ? WeaponlistBriefModeKey : WeaponlistDetailedModeKey));
            // In Detailed mode the content takes no raycasts, so the item buttons inside it cannot
            // be clicked.
            ContentCanvasGroup.blocksRaycasts = (mode == EquipmentViewMode.Brief);
        }

        private void SetupItem(TData item, int count = 0)
        {
            // The sell button is hidden for equipped or new items. A stack whose first item is not
            // a TData gets no sell button and leaves the tags and stats as they were.
            SellButton.TrySetActive(item != null && !(item as IEquippableItem).May(x => x.IsEquipped) && !item.IsNew);
            if (item != null)
            {
                TagsWidget.Setup(item);
                TagsWidget.UpdateShades();
                StatsWiget.Setup(item);
                StatsWiget.UpdateShades();
            }
            // The count is written even when the item is not a TData.
            ItemCountLabel.TrySetText(count.ToString());
        }

        private void SetupPagingButtons(bool needLeftArrow = true, bool needRightArrow = true)
        {
            PagingButtonLeft.gameObject.TrySetActive(needLeftArrow);
            PagingButtonRight.gameObject.TrySetActive(needRightArrow);
        }

        private void CenterOn(int index)
        {
            // A single stack is placed at position 0 instead of being centred.
            if (EquipmentDataGroup.Data.Count == 1)
            {
                ScrollRect.horizontalNormalizedPosition = 0;
            }
            else
            {
                EquipmentDataGroup.CenterOn(index);
            }
        }

        /// <summary>
        /// Locking also hides both paging arrows. Unlocking does not bring them back; SelectItem
        /// does.
        /// </summary>
        protected virtual void LockButtons(bool needLock)
        {
            if (needLock)
            {
                SellButton.TrySetActive(false);
                ChangeViewModeButton.TrySetActive(false);
                SetAllTabEnabled(false);
                SetupPagingButtons(false, false);
            }
            else
            {
                ChangeViewModeButton.TrySetActive(true);
                SellButton.TrySetActive(true);
                SetAllTabEnabled(true);
            }
        }

        protected override void OnRemove()
        {
            base.OnRemove();

            Tabs.OnTabSelected.RemoveListener(OnTabsChanged);
            EquipmentDataGroup.ScrollAdapter.OnSmoothScrollComplete -= SmoothScrollCompleteHandler;

            EquipmentDataGroup.DisposeBy();

            // Restores the multi-touch setting that OnRegister turned off.
            Input.multiTouchEnabled = true;
        }
    }
}
