/*
 * Renders one selectable workshop contract: shard name, reward amount, price, progress bar, an
 * "available/total" label and a selected state. The info button raises OnItemInfo with a SHARD
 * content for the component's shard. The select button raises OnSelectContract with the data and
 * the choose-button transform. The tutorial target shows only when three things hold: the
 * component supports a target, the hide flag last passed to SetSelected is off, and the target
 * lies fully inside the scroll viewport. Button listeners are tied to this node and released by
 * Dispose.
 */
using System;
using MVCS.Model;
using Solvovel.App.Components;
using Solvovel.App.Components.Links;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using BattleMechs.Client.Message.Gacha.Reward;
using Common.Links;
using Game.Core;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using ContentItemInfoRenderer = GameUI.UI_3._0.CommonLinks.ContentItemInfoRenderer;

namespace MVCS.View.Workshop.Widgets.WorkshopContracts {
  public class WorkshopContractItem : LinkNode, IItemRenderer<WorkshopComponentItemForSelection>, IDisposable {
    public readonly Signal<WorkshopComponentItemForSelection, RectTransform> OnSelectContract = new Signal<WorkshopComponentItemForSelection, RectTransform>();
    public readonly Signal<ContentItemInfo> OnItemInfo = new Signal<ContentItemInfo>();

    public WorkshopComponentItemForSelection Data { get; private set; }
    
    private Button InfoButton { get { return GetComponent<Button>("#infoButton"); } }
    private Text Name { get { return GetComponent<Text>("#name"); } }
    /// <summary>
    /// The same "#reward" link is resolved both as a currency renderer for the amount and as a
    /// content renderer for the icon below.
    /// </summary>
    private CurrencyItemRenderer ShardRewardValue { get { return RequireLinks<CurrencyItemRenderer>("#reward"); } }
    private ContentItemInfoRenderer ShardReward { get { return RequireLinks<ContentItemInfoRenderer>("#reward"); } }
    private WorkshopProgressWidget WorkshopProgress { get { return RequireLinks<WorkshopProgressWidget>(string.Empty); } }
    private Button SelectButton { get { return GetComponent<Button>("#selectButton"); } }
    private RectTransform ChooseButton { get { return GetComponent<RectTransform>("#selectedState#chooseButtonTransform"); } }
    private GameObject SelectedState { get { return GetGameObject("#selectedState"); } }
    
    private CurrencyItemRenderer PriceWidget { get { return RequireLinks<CurrencyItemRenderer>("#price"); } }
    private Text WorkshopProgressLabel { get { return GetComponent<Text>("#shards-progress-label"); } }

    private TutorialTarget TutorialTarget { get { return GetComponent<TutorialTarget>("#tutorial-target"); } }
    private TutorialTarget ChoseButtonTutorialTarget {
      get { return GetComponent<TutorialTarget>("#selectedState#chooseButtonTransform#tutorial-target"); }
    }

    private bool _hideTutorialTarget;
    private bool _isSelected;

    protected override void OnInitialize() {
      base.OnInitialize();
      ShardReward.ValueFormat = value => UIUtils.GetStringForBigValues(value, UIUtils.RoundRule.Ceiling);
      PriceWidget.Format = value => UIUtils.GetStringForBigValues(value, UIUtils.RoundRule.Ceiling);
      // DisposeWith registers the subscription on this node, so Dispose releases both button
      // listeners together.
      InfoButton.onClick.MapListener(OnItemInfoClick).DisposeWith(this);
      SelectButton.onClick.MapListener(() => OnSelectContract.Dispatch(Data, ChooseButton)).DisposeWith(this);
    }

    void OnItemInfoClick() {
      OnItemInfo.Dispatch(new ContentItemInfo{Id = Data.Component.ShardId, Type = "SHARD"});
    }

    public void SetData(WorkshopComponentItemForSelection data) {
      Data = data;
      Name.text = PlayerContext.ShardsService.GetShardEntityName(data.Component.ShardId);
      // The shard itself serves as a generic currency keyed by its id, so the reward shows the
      // contract's shard amount.
      ShardRewardValue.SetData(new CurrencyCount(Price.CurrencyType.Generic(data.Component.ShardId), data.ComponentItem.Amount));
      ShardReward.SetData(new ContentItemInfo{Id = data.Component.ShardId, Type = "SHARD"});
      // Only the first price entry is shown, so Price must have at least one entry that converts
      // to CurrencyCount.
      PriceWidget.SetData((CurrencyCount)data.ComponentItem.Price[0]);
      WorkshopProgress.SetData(data.Component.AvailableAmount, data.Component.TotalAmount, data.ComponentItem.Amount);
      // With 3 shards available of 10, the label reads "3/10".
      WorkshopProgressLabel.TrySetText(string.Format("{0}/{1}", data.Component.AvailableAmount, data.Component.TotalAmount));
      // Called without a viewport, so here only the support flag and the hide flag decide the
      // target.
      TryShowTutorialTarget();
    }

    public void SetSelected(bool selected, bool hideTutorialTarget) {
      _hideTutorialTarget = hideTutorialTarget;
      // While the flag is on, the target stays off, because TryShowTutorialTarget also checks
      // _hideTutorialTarget.
      if (_hideTutorialTarget)
        TutorialTarget.TrySetActive(false);
      SelectedState.gameObject.SetActive(selected);
      _isSelected = selected;
    }

    public void Dispose() {
      this.DisposeBy();
    }

    public void TryUpdateVisibility(Rect? viewPort) {
      // Items without a tutorial target skip the viewport checks entirely.
      if (TutorialTarget == null) return; 
      UpdateVisibility(viewPort);
    }

    void UpdateVisibility(Rect? viewPort) {
      // With no viewport known yet, the target counts as visible.
      bool isVisibile = true;
      if (viewPort != null) {
        isVisibile = CheckVisibility(viewPort.Value, TutorialTarget.transform as RectTransform);
        // The choose button only exists in the selected state, so its tutorial target is updated
        // only for the selected item.
        if (_isSelected) {
          bool chooseButtonVisible = CheckVisibility(viewPort.Value, ChooseButton);
          ChoseButtonTutorialTarget.TrySetActive(chooseButtonVisible);
        }
      }
      TryShowTutorialTarget(isVisibile);
    }

    void TryShowTutorialTarget(bool additionalCondition = true) {
      // All three conditions must hold; if any one fails, the target is switched off.
      TutorialTarget.TrySetActive(additionalCondition && Data.Component.SupportTutorialTarget && !_hideTutorialTarget);
    }

    /// <summary>
    /// An item counts as visible only when all four world corners lie inside the viewport rect, so
    /// a partly scrolled-out item counts as hidden.
    /// </summary>
    bool CheckVisibility(Rect viewPort, RectTransform item) {
      var corners = new Vector3[4];
      item.GetWorldCorners(corners);
      return System.Linq.Enumerable.All(corners, viewPort.Contains);
    }
  }
}
