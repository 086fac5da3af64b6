/*
 * Shows one shard entry with its localized name, a shard reward renderer, an info button and the
 * list of durations that are still available. SetData stores the data and fills every part. The
 * info button dispatches OnItemInfo with the stored shard id, so SetData must have run before a
 * click. Listeners mapped in OnInitialize are bound to this node and released by Dispose.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client.Message.Workshop;
using Game.Core;
using Game.Localization;
using GameUI.UI_3._0.CommonLinks;
using MVCS.Model;
using Solvovel.App.Components;
using Solvovel.App.Components.Links;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Components.Links.DataGroup;
using Solvovel.App.Utils;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using BattleMechs.Client.Message.Gacha.Reward;
using strange.extensions.signal.api;

namespace MVCS.View.Workshop.Widgets.WorkshopContracts
{ 
	public class WorkshopFilteredOutItem : LinkNode, IItemRenderer<WorkshopComponentData>, IDisposable
	{
		/// <summary>
		/// Raised with a SHARD content item built from the current Data whenever the info button is
		/// clicked.
		/// </summary>
		public readonly Signal<ContentItemInfo> OnItemInfo = new Signal<ContentItemInfo>();

		private WorkshopComponentData Data { get; set; }

		private Text Name
		{
			get
			{
				return GetComponent<Text>("#name");
			}
		}
		
		private Button InfoButton
		{
			get
			{
				return GetComponent<Button>("#infoButton");
			}
		}
		
		private ContentItemInfoRenderer ShardReward
		{
			get
			{
				return RequireLinks<ContentItemInfoRenderer>("#reward");
			}
		}

		private DataGroup<WorkshopComponentItemsMessage, TimesItemRenderer> Times
		{
			get
			{
				return RequireLinks<DataGroup<WorkshopComponentItemsMessage, TimesItemRenderer>>("#times");
			}
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			InfoButton.onClick.MapListener(OnItemInfoClick).DisposeWith(this);

			// Reward amounts are shortened when they are large and rounded up rather than down.
			ShardReward.ValueFormat = value => UIUtils.GetStringForBigValues(value, UIUtils.RoundRule.Ceiling);
		}
		
		public void SetData(WorkshopComponentData data)
		{
			Data = data;
			Name.text = PlayerContext.ShardsService.GetShardEntityName(data.ShardId);
			ShardReward.SetData(new ContentItemInfo
			{
				Id = data.ShardId,
				Type = "SHARD"
			});
			// Only available durations are listed, shortest first.
			var items = data.Components.Filter(x=>x.Available);
			items.May(list => list.Sort((x, y) => x.Duration.CompareTo(y.Duration))); 
			Times.SetData(items);
		}

		public void Dispose()
		{
		    this.DisposeBy();
		}

		private void OnItemInfoClick()
		{
			OnItemInfo.Dispatch(new ContentItemInfo
			{
				Id = Data.ShardId,
				Type = "SHARD"
			});
		}
		
		private class TimesItemRenderer : TextLinks, IItemRenderer<WorkshopComponentItemsMessage>
		{
			public void SetData(WorkshopComponentItemsMessage data)
			{
				// Duration is divided by 1000 before being formatted as seconds, so a duration of
				// 3600000 is passed on as 3600.
				Value.TrySetText(UIUtils.GetTimeFilterStringForSeconds(data.Duration / 1000));
			}
		}
	}
}
