using System;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// Offers to raise the battle's reward by watching a video ad: the soft currency and experience
	/// won and the percentage the ad adds; its OK button shows the ad (the post-combat popup
	/// placement).
	/// </summary>
	public class VideoBonusPopup : Window
	{
		private const string PrefabPath = "UI/Popups/VideoBonusPopup";

		[SerializeField]
		private Text _softText;

		[SerializeField]
		private Text _xpText;

		[SerializeField]
		private Text _percentText;

		public static VideoBonusPopup Create(int soft, int xp, int percent, Action<VideoAdInGame> showAd)
		{
			var popup = UIUtils.InstantinateElement(PrefabPath).GetComponent<VideoBonusPopup>();
			popup._softText.text = UIUtils.GetFormatedStringForBigValues(soft);
			popup._xpText.text = UIUtils.GetFormatedStringForBigValues(xp);
			popup._percentText.text = "+" + percent + "%";
			popup.Bind(() => showAd(VideoAdInGame.PostcombatPopupIncreaseReward), null, null);
			return popup;
		}
	}
}
