/*
 * Renders one shard entry of a conversion list: name, SHARD reward icon, a slider filled to
 * AvailableAmount out of TotalAmount, an "available/total" label and a selected state. Info and
 * select clicks raise OnItemInfo and OnSelectContract like the regular contract item, but they
 * carry WorkshopComponentData directly. Button listeners are tied to this node and released by
 * Dispose.
 */
using System;
using Game.Core;
using MVCS.Model;
using Solvovel.App.Components;
using Solvovel.App.Components.Links;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using BattleMechs.Client.Message.Gacha.Reward;
using GameUI.UI_3._0.CommonLinks;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using ContentItemInfoRenderer = GameUI.UI_3._0.CommonLinks.ContentItemInfoRenderer;


namespace MVCS.View.Workshop.Widgets.WorkshopContracts {
  public class WorkshopConversionContractItem : LinkNode, IItemRenderer<WorkshopComponentData>, IDisposable {
    public readonly Signal<WorkshopComponentData, RectTransform> OnSelectContract = new Signal<WorkshopComponentData, RectTransform>();
    public readonly Signal<ContentItemInfo> OnItemInfo = new Signal<ContentItemInfo>();

    public WorkshopComponentData Data { get; private set; }
    
    private Text Name { get { return GetComponent<Text>("#name"); } }
    private Button InfoButton { get { return GetComponent<Button>("#infoButton"); } }
    private ContentItemInfoRenderer ShardReward { get { return RequireLinks<ContentItemInfoRenderer>("#reward"); } }
    private Slider WorkshopProgress { get { return GetComponent<Slider>("#current-progress"); } }
    private Button SelectButton { get { return GetComponent<Button>("#selectButton"); } }
    private RectTransform ChooseButton { get { return GetComponent<RectTransform>("#selectedState#chooseButtonTransform"); } }
    private GameObject SelectedState { get { return GetGameObject("#selectedState"); } }
    private Text WorkshopProgressLabel { get { return GetComponent<Text>("#shards-progress-label"); } }

    protected override void OnInitialize() {
      base.OnInitialize();
      ShardReward.ValueFormat = value => UIUtils.GetStringForBigValues(value, UIUtils.RoundRule.Ceiling);
      InfoButton.onClick.MapListener(OnItemInfoClick).DisposeWith(this);
      SelectButton.onClick.MapListener(() => OnSelectContract.Dispatch(Data, ChooseButton)).DisposeWith(this);
    }
    
    public void SetData(WorkshopComponentData data) {
      Data = data;
      var component = data;
      Name.text = PlayerContext.ShardsService.GetShardEntityName(component.ShardId);
      ShardReward.SetData(new ContentItemInfo{Id = component.ShardId, Type = "SHARD"});
      // The maximum is set before the value because Slider clamps value to its range. With an old
      // maximum of 5, a new total of 10 and 8 available, setting the value first would clamp it to
      // 5.
      WorkshopProgress.maxValue = component.TotalAmount;
      WorkshopProgress.value = component.AvailableAmount;
      WorkshopProgressLabel.TrySetText(string.Format("{0}/{1}", component.AvailableAmount, component.TotalAmount));
    }

    /// <summary>
    /// Only toggles the selected visuals; this item has no tutorial target to hide.
    /// </summary>
    public void SetSelected(bool selected) {
      SelectedState.gameObject.SetActive(selected);
    }

    public void Dispose() {
      this.DisposeBy();
    }

    void OnItemInfoClick() {
      OnItemInfo.Dispatch(new ContentItemInfo{Id = Data.ShardId, Type = "SHARD"});
    }

    public void TryUpdateVisibility(Rect viewPort) {
      UpdateVisibility(viewPort);
    }

    void UpdateVisibility(Rect viewPort) {
    }
  }
}
