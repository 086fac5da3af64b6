using System;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// Tells of the player's last level up (Player.lastLevelUpInfo): the new level and its money,
	/// as a row of its list. Once shown, the level up counts as used.
	/// </summary>
	public class LevelUpPopup : Window
	{
		private const string PrefabPath = "UI/Popups/LevelUpPopup";

		[SerializeField]
		private RectTransform _list;

		/// <summary>
		/// onOk runs on its OK button, onClose when it has closed.
		/// </summary>
		public static LevelUpPopup Create(Action onOk, Action onClose)
		{
			var popup = UIUtils.InstantinateElement(PrefabPath).GetComponent<LevelUpPopup>();
			popup.Bind(onOk, null, null, onClose);
			var levelUp = Player.lastLevelUpInfo;
			levelUp.used = true;
			EmptyLevelUpListElement.Create(levelUp, popup._list);
			return popup;
		}
	}
}
