/*
 * Checks the social-platform account once per run, on the first PlayerGarageMessageUpdated. If
 * Player reports a conflict, a dialog offers two callbacks. One only sets _ignoreGCCheck. The
 * other shows the loading splash and logs in with the conflicting player id and the local social
 * user id, then reloads the player. A failed login hides the splash and shows an error.
 */
using Game.Core;
using Game.Mail;
using Loader;
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GameUI
{
	public class GCChecker : Controller, IMailSubscriber<PlayerGarageMessageUpdated>
	{
		/// <summary>
		/// Static, so the check runs at most once per process even if the controller is created
		/// again.
		/// </summary>
		static bool _firstCheck = true;

		bool _ignoreGCCheck = false;

		public override void Begin()
		{
			MailMessenger.Subscribe<PlayerGarageMessageUpdated>(this);
		}
		
		public override void End()
		{
			MailMessenger.Unsubscribe<PlayerGarageMessageUpdated>(this);
		}

		public void MailReceived(PlayerGarageMessageUpdated message)
		{
			if (_firstCheck)
			{
				CheckGCState();
				_firstCheck = false;
			}
		}
		
		public void CheckGCState()
		{
			Player.CheckSocialState(CheckSocialStateResult);
		}
		
		void CheckSocialStateResult(Player.SocialState result, string conflictedPlayerId)
        {
            if (result == Player.SocialState.Conflict)
            {
				var gcPlayerId = Social.localUser.id;
				CreateReloadConfirmationDialogue(gcPlayerId, conflictedPlayerId);
            }
        }

		void CreateReloadConfirmationDialogue(string gcId, string conflictedPlayerId)
		{
			GameCenterPopup.Create(delegate {
				_ignoreGCCheck = true;
			}, delegate {
				CoreGameUI.ShowLoadingSplash(true);
				Player.LoginById(conflictedPlayerId, gcId, delegate {
					Player.isTutorialNeeded = false;
					Player.isPlayerCreatedOnThisDevice = false;
					Player.Reload();
				}, delegate (PlayerRequestFailInfo failedReason) {
					var result = failedReason.reason;
					CoreGameUI.HideLoadingSplash();
					// A suspended account gets its own error. Any other failure shows a
					// no-connection popup that retries through Player.Reload.
					switch (result)
					{
						case PlayerRequestFailReason.AccountSuspended:
							GarageLoader.ShowAccountSuspendedError();
						break;

						default:
							ErrorPopup.CreateNoConnection(Player.Reload);
						break;
					}
				});
			});
		}
	}
}
