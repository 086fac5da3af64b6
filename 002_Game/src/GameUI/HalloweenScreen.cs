/*
 * Delays showing the Halloween screen until the festival's reward list arrives, then hands that
 * list to HalloweenScreenPart children when the screen activates.
 */
using Game.Core;

using BattleMechs.Client.Message;
using Game.Localization;

namespace GameUI
{
	public class HalloweenScreen : UIScreen
	{
		AllRewardMessage _rewards;

		public override void Show(System.Action onFinallyShowed)
		{
			Game.Core.MenuContext.FestivalManager.GetFestival<HalloweenFestival>().GetAllReward(delegate(AllRewardMessage rewards) {
				_rewards = rewards;
				base.Show(onFinallyShowed);
			}, delegate(int status, ResponseError code, ErrorMessage message) {
				base.Show(onFinallyShowed);
				UniversalPopup.CreateSimple(Localization.GetText("Loading error"), delegate {
					CoreGameUI.UIRoot.ScreensManager.ShowPrevScreen(true);
				}, -1); });
		}

		override public void Activate()
		{
			_childParts.ForEach(part => {
				if (part is HalloweenScreenPart)
				{
					(part as HalloweenScreenPart).Rewards = _rewards;
				}
			});

			base.Activate();
		}
	}
}
