using BattleMechs.Client.Message.Gacha.Reward;
using GameUI.UI_3._0.CommonLinks;
using Solvovel.App.Components;
using Solvovel.App.Components.Links;
using UnityEngine;

namespace UI_2._0.Specials.Festival
{
	/// <summary>
	/// One festival reward in a list: its content item (amount in "#value", icon on "#icon");
	/// hidden when there is no reward for it.
	/// </summary>
	public class FestivalBaseElement : MonoBehaviour, IItemRenderer<GachaRewardMessage>, IChangeVisible
	{
		private ContentItemInfoRenderer _item;

		public GachaRewardMessage Data { get; private set; }

		public void SetData(GachaRewardMessage data)
		{
			if (_item == null)
			{
				_item = new ContentItemInfoRenderer();
				_item.SetRoot(transform);
			}
			Data = data;
			_item.SetData(data.ContentItemInfo);
		}

		public void SetVisible(bool isVisible)
		{
			gameObject.SetActive(isVisible);
		}
	}
}
