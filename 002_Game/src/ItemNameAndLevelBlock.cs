using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows an upgradable item's name and its display level.
/// </summary>
public class ItemNameAndLevelBlock : MonoBehaviour
{
	[SerializeField]
	private Text _name;

	[SerializeField]
	private Text _level;

	/// <summary>
	/// A null item leaves the texts as they are.
	/// </summary>
	public void Set(IUpgradableItem item)
	{
		if (item == null)
			return;
		_name.TrySetText(item.Name);
		_level.TrySetText(item.DisplayLevel.ToString());
	}

	/// <summary>
	/// The server's balance of a mech: its name and display level; null leaves the texts as they are.
	/// </summary>
	public void Set(BattleMechs.Client.Message.balance.MechBalance balance)
	{
		if (balance == null)
			return;
		_name.TrySetText(balance.Name);
		_level.TrySetText(balance.DisplayLevel.ToString());
	}

	/// <summary>
	/// Shows or hides the level, when the block has one.
	/// </summary>
	public void TrySetActiveLevel(bool isActive)
	{
		_level.TrySetActive(isActive);
	}
}
