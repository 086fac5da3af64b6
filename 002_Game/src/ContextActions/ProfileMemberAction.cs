/*
 * Offers a neutral-coloured popup button that opens the Profile screen for a clan member. The
 * constructor builds the button parameters once, and their click handler reads whichever target
 * Bind stored last, passing the player id and, when it is non-empty, the store. The action is not
 * allowed while the matchmaking screen is current, and Execute only invokes the success callback.
 */
using System.Collections.Generic;
using BattleMechs.Data;
using Game.Core;
using Game.Localization;
using GameUI;

namespace ContextActions
{
	public class ProfileMemberAction : ButtonAction<ClanPlayerProfileWrapper>
	{
		private ButtonForPopupParameters _buttonParametrs;

		private const string _profileButtonTag = "profile/button_profile";

		public ProfileMemberAction() : base(true)
		{
			_buttonParametrs = new ButtonForPopupParameters
			{
				Text = Localization.GetText(_profileButtonTag, true),
				ButtonAction = null,
				OnClick = () =>
				{
					// The target is read at click time, so Bind has to run before the button is
					// pressed.
					var parameters = new Dictionary<string, string>();
					parameters.Add("player_id", _target.Player.Id);
					if (!string.IsNullOrEmpty(_target.Store))
						parameters.Add("player_store", _target.Store);
					UIScreen.Show(ScreensManager.Screens.Profile, parameters);
				},
				Decision = ButtonDecisionColor.Neutral
			};
		}

		public override int ActionWeight
		{
			get { return 0; }
		}

		public override ButtonForPopupParameters ButtonParameters {
			get { return _buttonParametrs; }
		}

		public override void Bind (ClanPlayerProfileWrapper target, string source)
		{
			_target = target;
		}

		public override bool IsAllowed (ClanPlayerProfileWrapper target)
		{
			return !(MenuContext.CoreGameUI.UIRoot.ScreensManager.currentScreen is MatchmakingScreen);
		}

		public override Holder Execute (System.Action OnSuccess, System.Action OnError)
		{
			OnSuccess.Invoke ();
			return null;
		}
	}
}
