/*
 * Renders one offer in the banner list. SetData stores the offer, picks the highest-priority
 * content item for the left icon, applies the offer's style, toggles the expired overlay and shows
 * a discount label. A click dispatches OnClick with the stored offer.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Gacha.Reward;
using Game.Offers;
using Game.Shards;
using Solvovel.App.Components;
using Solvovel.App.Components.Widgets;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using UI_2._0.Events;
using UnityEngine;
using Game.Core;

namespace GameUI.Hangar.LotteryBanners
{
	public class OfferBannerRenderer : BaseWidget, IItemRenderer<IOffer>, IDisposable
	{
		public readonly strange.extensions.signal.impl.Signal<IOffer> OnClick = new strange.extensions.signal.impl.Signal<IOffer>();

		public IOffer Data { get; private set; }

		/// <summary>
		/// Priority for the preview item: an earlier entry wins, so a MECH beats an EQUIP and a
		/// BUFF comes last.
		/// </summary>
		private static readonly string[] _sorting = new[]
		{
			"MECH",
			"EQUIP",
			"MODULE",
			"CURRENCY", 
			"PREMIUM",
			"BUFF"
		};

		[SerializeField] private EventStyleParts		_eventStyle = null;

		[SerializeField]	private GameObject			_expiredState = null;
		
		[SerializeField]	private BonusBannerWidget	_bonus = null;		// слева стили
		[SerializeField]	private ChangeIconById		_iconMech = null;	// слева 1 вариант
		[SerializeField]	private ChangeIconById		_icon = null;		// слева 2 вариант
		[SerializeField]	private GameObject			_shardIcon = null;	// справа 1 вариант

		public void OnOfferBannerClick()
		{
			OnClick.Dispatch(Data);
		}

		public void SetData(IOffer data)
		{
			Data			= data;

			SetIcon();

			_eventStyle.ApplyStyle(Data.StyleType);

			UpdateExpiredState();

			LotteryLabelMessage discount = null;
			// The label is built only for a positive discount; otherwise null is passed to the
			// bonus widget.
			if (data.Discount > 0f)
			{
				discount	= new LotteryLabelMessage
				{
					LabelStyle	= data.StyleType, 
					LabelLine1	= "lottery/offer_label/percent", 
					LabelValue1	= (int) Math.Round(Math.Round(data.Discount, 2) * 100), 
					LabelLine2	= data.DiscountKey
				};
			}
			
			_bonus.ActivateState(discount);
		}

		public void UpdateExpiredState()
		{
			// Uses the TTL at the current server time, where zero or less counts as expired. The
			// method is public, so the overlay can be refreshed without calling SetData again.
			bool expired		= Data.GetTtl(ServerTimeUtils.currentServerTime) <= 0;
			_expiredState.TrySetActive(expired);
		}
		#region ИКОНКИ

		/// <summary>
		/// ФОРМИРУЕТ ИКОНКУ ДЛЯ СПИСКА ПРЕДМЕТОВ В МОДУЛЕ
		/// </summary>
		private void SetIcon()
		{
			var rewardInfo = GetPreviewItem(Data.ContentItems);

			// Both left icons are hidden first, and at most one is switched back on later. With no
			// preview item, or a type the switch does not handle, both stay hidden.
			_icon.TrySetActive(false);
			_iconMech.TrySetActive(false);
			rewardInfo.May(SetReward);
		}

		private void SetReward(ContentItemInfo reward)
		{
			// The right shard icon shows only for shards. A shard's left icon is drawn from its
			// first entity class as MECH or EQUIP, depending on IsMechShard.
			_shardIcon.TrySetActive(reward.Type == "SHARD");
			switch(reward.Type)
			{
				case "SHARD":
					ShardEntityMapInfo shardInfo = null;

					shardInfo	= PlayerContext.ShardsService.GetShardInfo(reward.Id);

					string type = PlayerContext.ShardsService.IsMechShard(shardInfo) ? "MECH" : "EQUIP";

					SetIcon(new ContentItemInfo
						{
							Id				= shardInfo.May(x => x.FirstEntityClassId),
							PromotionLevel	= reward.PromotionLevel,
							Type			= type
						}
					);
					break;

				default:
					SetIcon(reward);
					break;
			}
		}

		/// <summary>
		/// УСТАНОВИТЬ ЛЕВУЮ ИКОНКУ
		/// </summary>
		private void SetIcon(ContentItemInfo item)
		{
			switch (item.Type)
			{
				case "MECH":
					_iconMech.TrySetActive(true);
					ChangeIconById.Change(item.Id, _iconMech.gameObject);
					break;

				case "EQUIP":
				case "CURRENCY":
				case "PREMIUM":
				case "MODULE":
					_icon.TrySetActive(true);
					var iconId = UIUtils.GetCountableMainIcon(item.Id, item.Value);
					ChangeIconById.Change(iconId, _icon.gameObject);
					break;
				
				case "BUFF":
					_icon.TrySetActive(true);
					// A buff icon is found by matching the item Id among the buff shop's entries.
					var buff = MenuContext.BuffShopService.Find(x => x.Id.Equals(item.Id));
					ChangeIconById.Change(buff.GetIconId(), _icon.gameObject);
					break;
			}
		}

		#endregion
		public void Dispose()
		{
			this.DisposeBy();
		}
		
		public static ContentItemInfo GetPreviewItem(List<ContentItemInfo> list)
		{
			// Sorts the caller's list in place, so the offer's ContentItems order changes. For
			// example, [BUFF, MECH] becomes [MECH, BUFF], and MECH is returned.
			list.Sort((x, y) => _sorting.IndexOf(x.Type).CompareTo(_sorting.IndexOf(y.Type)));

			return list.GetSafe(0);
		}
	}
}
