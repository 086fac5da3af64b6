using System;
using BattleMechs.Client.Message.Gacha.Reward;
using GameUI;
using Scripts.Utils;
using UI_2._0.Specials.Festival;
using UnityEngine;

namespace MVCS.View.Gacha.GenericRewardPopup
{
	/// <summary>
	/// Shows one reward a gacha gave; the close action runs as the popup hides.
	/// </summary>
	public class GenericRewardPopup : Window
	{
		[SerializeField]
		private FestivalBaseElement _reward;

		private Action _closeAction;

		public static GenericRewardPopup Create(GachaRewardMessage reward, Action closeAction = null)
		{
			var popup = UIUtils.InstantinateElement<GenericRewardPopup>("UI/Popups/GenericRewardPopup");
			popup._closeAction = closeAction;
			popup._reward.SetData(reward);
			return popup;
		}

		public override void OnHide()
		{
			_closeAction.SafeInvoke();
			base.OnHide();
		}
	}
}
