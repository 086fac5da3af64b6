using System;
using BattleMechs.Client.Message.Gacha.Reward;
using Solvovel.App.Components;
using Solvovel.App.Components.Links.Common;
using UnityEngine.UI;

namespace GameUI.UI_3._0.CommonLinks
{
	/// <summary>
	/// Shows a content item (a reward): its amount in the value text, written by ValueFormat, and
	/// the icon of its id on the "#icon" node. "#info-button" is the item's info button.
	/// </summary>
	public class ContentItemInfoRenderer : TextLinks, IItemRenderer<ContentItemInfo>
	{
		public Func<long, string> ValueFormat = value => value.ToString();

		public ContentItemInfo Data { get; private set; }

		public Button InfoButton => GetComponent<Button>("#info-button");

		public virtual void SetData(ContentItemInfo data)
		{
			Data = data;
			Value.TrySetText(ValueFormat(data.Value));
			ChangeIconById.Change(data.Id, GetGameObject("#icon"));
		}
	}
}
