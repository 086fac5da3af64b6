using BattleMechs.Client.Message.Buff;
using Game.Core;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;
using WWR.UI.Components;

/// <summary>
/// Shows a shop buff: its icon, its kind's tint and how many there are.
/// </summary>
public class BuffInfoElement : MonoBehaviour
{
	[SerializeField]
	private GameObject _icon;

	[SerializeField]
	private TintSwitcher _color;

	[SerializeField]
	private Text _count;

	/// <summary>
	/// A null buff hides the element.
	/// </summary>
	public void SetData(BuffInfo buff, int count)
	{
		gameObject.TrySetActive(buff != null);
		if (buff == null)
			return;
		ChangeIconById.Change(buff.GetIconId(), _icon);
		_color.May(x => x.SetTint(buff.Type));
		_count.TrySetText(count.ToString());
	}

	/// <summary>
	/// Looks the buff up in the buff shop by id; an unknown id hides the element.
	/// </summary>
	public void SetData(string buffId, int count)
	{
		var shop = MenuContext.BuffShopService;
		var buff = shop == null ? null : shop.Find(x => string.Equals(x.Id, buffId));
		SetData(buff, count);
	}
}
