/*
 * Pairs the "MechShopAndDepot" part with the shared top panel. Both are fetched by name from
 * CoreGameUI on Activate and passed to the base show, hide, activate and deactivate helpers.
 */
using UnityEngine;

namespace GameUI {

	public class MechSwitchScreen : UIScreen {

		private MechsSwitchUIScreenPart _shopView;
		private TopLineUIScreenPart _topPanel;

		protected override void StartShowAnimation(System.Action onFinallyShowed) {
			ShowParts( onFinallyShowed, _shopView, _topPanel );
		}

		protected override void StartHideAnimation(System.Action onFinallyClosed, bool deactivateOnAnimationFinish = true) {
			HideParts( onFinallyClosed, deactivateOnAnimationFinish, _shopView, _topPanel );
		}

		public override void Activate() {

			// The lookups come before base.Activate, so both fields are set when ActivateParts
			// runs.
			_shopView = CoreGameUI.GetUIScreenPart<MechsSwitchUIScreenPart>( "MechShopAndDepot" );
			_topPanel = CoreGameUI.GetUIScreenPart<TopLineUIScreenPart>( "TopPanel" );

			base.Activate();

			ActivateParts( _shopView, _topPanel );
		}

		public override void Deactivate() {

			base.Deactivate();

			DeactivateParts( _shopView, _topPanel );
		}

	}
}
