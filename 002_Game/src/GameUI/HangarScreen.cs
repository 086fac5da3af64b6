/*
 * Builds the hangar screen from four UI parts fetched by name from CoreGameUI. Activate looks them
 * up before base activation and then activates them. Show, hide and deactivate pass the same four
 * parts, along with the completion callback, to the base helpers.
 */
using UnityEngine;

namespace GameUI {

	public class HangarScreen : UIScreen {

		private HangarViewUIScreenPart _garageView;
		private TopLineUIScreenPart _topPanel;
		private StartMatchScreenPart _startButton;
		private RecommendationUIScreenPart _recomendations;

		protected override void StartShowAnimation(System.Action onFinallyShowed) {
			ShowParts( onFinallyShowed, _garageView, _recomendations, _topPanel, _startButton );
		}

		protected override  void StartHideAnimation(System.Action onFinallyClosed, bool deactivateOnAnimationFinish = true) {
			HideParts( onFinallyClosed, deactivateOnAnimationFinish, _garageView, _recomendations, _topPanel, _startButton );
		}

		public override void Activate()	{

			// The parts are looked up on every activation, so show and hide depend on Activate
			// having run first.
			_garageView = CoreGameUI.GetUIScreenPart<HangarViewUIScreenPart>( "HangarViewAndButtons" );
			_topPanel = CoreGameUI.GetUIScreenPart<TopLineUIScreenPart>( "TopPanel" );
			_startButton = CoreGameUI.GetUIScreenPart<StartMatchScreenPart>( "PlayButton" );
			_recomendations = CoreGameUI.GetUIScreenPart<RecommendationUIScreenPart>("Recomendations");

			base.Activate();

			ActivateParts( _garageView, _recomendations, _topPanel, _startButton );
		}

		public override void Deactivate() {

			// Base deactivation runs before the parts are deactivated, the reverse of Activate's
			// order.
			base.Deactivate();

			DeactivateParts( _garageView, _recomendations, _topPanel, _startButton );
		}

	}
}
