/*
 * Sub panel for the WP currency, available only while the player's laboratory is enabled. It calls
 * ActivateIfPossible on each level up, and its plus button opens the Laboratory screen.
 */
using System;
using Game.Localization;
using UnityEngine;
using UnityEngine.UI;


namespace GameUI
{
	public class WPSubPanel : BaseSubPanel
	{
		protected override void Subscribe ()
		{
			Player.playerLevelUpEvent += ActivateIfPossible;
			base.Subscribe ();
		}
		protected override void Unsubscribe ()
		{
			Player.playerLevelUpEvent -= ActivateIfPossible;
			base.Unsubscribe ();
		}
		public override void OnPlusClick ()
		{
			UIScreen.Show(ScreensManager.Screens.Laboratory, null);
		}
		protected override bool IsAvailable {
			get {
				return Player.LaboratoryIsEnabled;
			}
		}
		protected override Price.CurrencyType GetCurrencyType ()
		{
			return Price.CurrencyType.WP;
		}
	}
}
