/*
 * Shows a shard entry the player cannot use yet: its name, shard reward, an info button and a
 * title stating the required player level. SetData stores the data, which stays readable through
 * the public Data property, and fills each part. Clicking info dispatches OnItemInfo with that
 * data's shard id. Listeners mapped in OnInitialize are released by Dispose.
 */
using System;
using Game.Core;
using Game.Localization;
using GameUI.UI_3._0.CommonLinks;
using MVCS.Model;
using Solvovel.App.Components;
using Solvovel.App.Components.Links;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;
using BattleMechs.Client.Message.Gacha.Reward;
using strange.extensions.signal.api;
using strange.extensions.signal.impl;

namespace MVCS.View.Workshop.Widgets.WorkshopContracts
{
	public class WorkshopLockedItem : LinkNode, IItemRenderer<WorkshopComponentData>, IDisposable
	{
		public readonly Signal<ContentItemInfo> OnItemInfo = new Signal<ContentItemInfo>();

		public WorkshopComponentData Data { get; private set; }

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
		
		private TextLinks LockedTitle
		{
			get
			{
				return RequireLinks<TextLinks>("#lockedTitle");
			}
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			InfoButton.onClick.MapListener(OnItemInfoClick).DisposeWith(this);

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
			// AvailableFromPlayerLevel is the format argument of the localized requirement text,
			// and the whole formatted string is upper-cased afterwards.
			LockedTitle.Label.TrySetText(Localization.LocalizeFormat("workshop_player_lvl_req", data.AvailableFromPlayerLevel).ToUpper());			
		}

		public void Dispose()
		{
			this.DisposeBy();
		}

		private void OnItemInfoClick()
		{
			// Reads the shard id from the last SetData, so this relies on SetData having run
			// before the first click.
			OnItemInfo.Dispatch(new ContentItemInfo
			{
				Id = Data.ShardId,
				Type = "SHARD"
			});
		}

		
	}
}
