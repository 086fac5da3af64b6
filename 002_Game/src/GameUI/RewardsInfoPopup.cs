/*
 * A popup that lists gacha rewards two per row. CreateRewardInfo instantiates the prefab through
 * Create and stores the title, description, icon id, extra text and hide callback in fields.
 * OnShow reads those fields to set the labels and chest icon, pairs the rewards into
 * RewardsInfoData rows and passes them to a fresh data group. OnHide runs the callback before the
 * base hide.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client.Message.Gacha.Reward;
using GameUI.UI_3._0.Localization;
using Solvovel.App.Components;
using Solvovel.App.Components.Links;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Components.Links.DataGroup;
using UI_2._0.Shops.DominantSchmoll;
using UI_2._0.Specials.Festival;
using UnityEngine;
using UnityEngine.UI;
using Solvovel.App.Utils.Extensions;
using Scripts.Utils;

namespace GameUI
{
	/// <summary>
	/// Lets a whole list be passed as one renderer's data by forwarding it to the IList overload.
	/// </summary>
	public class RewardsInfoDataGroup : DynamicDataGroup<RewardsInfoData, RewardsInfoItemRenderer>, Solvovel.App.Components.IItemRenderer<List<RewardsInfoData>>
	{
		public void SetData(List<RewardsInfoData> data)
		{
			SetData((IList<RewardsInfoData>) data);
		}
	}
	
	/// <summary>
	/// One row: the rewards shown in the left and right slots.
	/// </summary>
	public class RewardsInfoData : RSG.Tuple<GachaRewardMessage, GachaRewardMessage>
	{
		public RewardsInfoData(GachaRewardMessage item1, GachaRewardMessage item2) : base(item1, item2)
		{
		}
	}

	public class RewardsInfoItemRenderer : LinkNode, Solvovel.App.Components.IItemRenderer<RewardsInfoData>
	{
		/// <summary>
		/// Both slots are looked up by child id on each access.
		/// </summary>
		FestivalBaseElement First	=> GetComponent<FestivalBaseElement>("#first");
		FestivalBaseElement Second	=> GetComponent<FestivalBaseElement>("#second");

		public void SetData(RewardsInfoData data)
		{
			First.ActivateState(data.Item1);
			Second.ActivateState(data.Item2);
		}
	}
	public class RewardsInfoPopup : Window
	{
		[Header("Widgets:")]
		[SerializeField] Text _title;
		[SerializeField] Text _desc;
		[SerializeField] Text _additional;
		[SerializeField] ChangeIconById _chestIcon;
		[SerializeField]Transform			_dataGroupTransform;
		[SerializeField]RewardsInfoDataGroup			_dataGroup;


		string _descriptionText;
		string _additionalText;
		string _titleIconId;
		string _titleText;
		Action _onHideAction;
		
		readonly List<GachaRewardMessage> _rewards = new List<GachaRewardMessage>();

		static RewardsInfoPopup Create(string title, string description, IEnumerable<GachaRewardMessage> rewards)
		{
			var result				= UIUtils.InstantinateElement<RewardsInfoPopup>("UI/Popups/RewardsInfoPopup");
			result._titleText				= title;
			result._descriptionText			= description;
			// The rewards are copied into _rewards; the caller's collection is not kept.
			result._rewards.AddRange(rewards);
			
			return result;
		}

		public static void CreateRewardInfo(List<GachaRewardMessage> rewards,
											string title,
											string titleIcon = null, 
											string description = null, 
											string additionalText = null,
											Action onComplete = null)
		{
			var popup					= Create(title, description, rewards);
			popup._titleIconId				= titleIcon;
			popup._additionalText			= additionalText;
			popup._onHideAction				= onComplete;
		}

		public override void OnShow()
		{
			base.OnShow();
			SetupLabels();
			SetupChestIcon();
			
			var rewards = FormatRewardsData();
			
			// A new group rooted at _dataGroupTransform replaces the serialized one on each show.
			_dataGroup  = new RewardsInfoDataGroup();
			_dataGroup.SetRoot(_dataGroupTransform);
			
			_dataGroup.SetData(rewards);
		}

		public override void OnHide()
		{
			_onHideAction.SafeInvoke();
			base.OnHide();
		}

		private void SetupLabels()
		{
			_title.TrySetTextOrDisable(_titleText);
			_desc.TrySetTextOrDisable(_descriptionText);
			_additional.TrySetTextOrDisable(_additionalText);
		}

		private void SetupChestIcon()
		{
			ChangeIconById.ChangeOrDeactivate(_titleIconId, _chestIcon.gameObject);
		}

		List<RewardsInfoData> FormatRewardsData()
		{
			var result = new List<RewardsInfoData>();
			// Steps by two, pairing neighbours. Five rewards give the rows (0,1), (2,3) and (4,
			// GetSafe(5)), where the last second slot comes from an index past the end.
			for(int i=0; i < _rewards.Count; i += 2)
			{
				result.Add(new RewardsInfoData(_rewards[i],_rewards.GetSafe(i+1)));
			}
			return result;
		}
	}
}
