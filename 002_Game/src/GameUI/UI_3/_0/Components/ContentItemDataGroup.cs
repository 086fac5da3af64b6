using System;
using BattleMechs.Client.Message.Gacha.Reward;
using GameUI.UI_3._0.CommonLinks;
using Solvovel.App.Components.Links.DataGroup;

namespace GameUI.UI_3._0.Components
{
	/// <summary>
	/// A row of content items (rewards), one renderer per item.
	/// </summary>
	[Serializable]
	public class ContentItemDataGroup : DataGroup<ContentItemInfo, ContentItemInfoRenderer>
	{
	}
}
