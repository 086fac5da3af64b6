/*
 * Builds a screen from a single part, fetched by name on Activate and handed to the base show,
 * hide, activate and deactivate helpers along with any completion callback.
 */
using UnityEngine;

namespace GameUI {

	public class PostMatchScreen : UIScreen {
		private PostMatchScreenPart _postMatch;

		protected override void StartShowAnimation(System.Action onFinallyShowed) {
			ShowParts( onFinallyShowed, _postMatch );
		}

		protected override  void StartHideAnimation(System.Action onFinallyClosed, bool deactivateOnAnimationFinish = true) {
			HideParts( onFinallyClosed, deactivateOnAnimationFinish, _postMatch );
		}

		public override void Activate()	{

			// The lookup comes before base.Activate, so the field is set when the part is
			// activated.
			_postMatch = CoreGameUI.GetUIScreenPart<PostMatchScreenPart>( "PostMatchUI" );

			base.Activate();

			ActivateParts( _postMatch );
		}

		public override void Deactivate() {

			base.Deactivate();

			DeactivateParts( _postMatch );
		}
	}
}
