/*
 * Offers to put the player back into the squad recorded in PlayerPrefs after a disconnect. The
 * check runs once the player is loaded, either at Begin or on the loaded event. It is skipped when
 * a squad is already active. When the recorded squad change is recent enough, a popup offers the
 * rejoin; otherwise the hangar client simply reconnects. Rejoin shows a loading splash, requests
 * RejoinAfterReboot, and reports the result in a popup. The reloading event re-arms the loaded
 * handler for the next load.
 */
using System;
using Game.Core;
using GameUI;
using Scripts.Utils;
using UnityEngine;
using Localization = Game.Localization.Localization;

public class SquadRejoinService : Service
{
	private const string ReconnectConfirmation = "squad/rejoin_after_disconnect";
	private const string ReconnectConfirmationButton = "squad/rejoin_after_disconnect_button";

	/// <summary>
	/// Compared against currentServerTime minus the stored SquadChangeTime, in the same units as
	/// those values.
	/// </summary>
	private const long MaxTimeBackToSquad = 3000000;

	private Holder _rejoinHolder;

	public override void Begin()
	{
		// When the player is already loaded, the reloading event is not subscribed, so later
		// reloads will not repeat the check.
		if (Player.isLoaded)
		{
			TryGetSquadAfterDisconnect();
		}
		else
		{
			Player.playerLoadedEvent += TryGetSquadAfterDisconnect;
			Player.playerReloadingEvent += OnPlayerReloading;
		}
	}

	public override void End()
	{
		Player.playerLoadedEvent -= TryGetSquadAfterDisconnect;
		Player.playerReloadingEvent -= OnPlayerReloading;

		_rejoinHolder.SafeRelease();
	}

	private void TryGetSquadAfterDisconnect()
	{
		// Unsubscribing here makes the check run once per load.
		Player.playerLoadedEvent -= TryGetSquadAfterDisconnect;

		if (PlayerContext.SquadManager != null && PlayerContext.SquadManager.HasActiveSquad)
		{
			return;
		}

		// If either key is missing, nothing happens, not even a reconnect.
		if (PlayerPrefs.HasKey("SquadId") &&
		    PlayerPrefs.HasKey("SquadChangeTime"))
		{
			// A stored value that is not numeric makes Convert.ToInt64 throw. A gap exactly equal
			// to MaxTimeBackToSquad still prompts, because the comparison is <=.
			long timeSpan = ServerTimeUtils.currentServerTime - Convert.ToInt64(PlayerPrefs.GetString("SquadChangeTime"));
			if (timeSpan <= MaxTimeBackToSquad)
			{
				var popupParameters = new UniversalPopupParameters
					{
						CaptionText = string.Empty,
						MainText = Localization.GetText(ReconnectConfirmation),
						HideButton = true,
						DialogType = UniversalPopupParameters.PopupType.DialogWithUnclickableBg,
						Buttons = new[]
						{
							new ButtonForPopupParameters
							{
								Text = Localization.GetText("Cancel"),
								PropagateBehaviorOnHideClick = true,
								OnClick = OnRejoinCancelClick,
								Sound = UISounds.Cancel
							},
							new ButtonForPopupParameters
							{
								Text = Localization.GetText(ReconnectConfirmationButton),
								Decision = ButtonDecisionColor.Good,
								OnClick = SendRequestGetSquadAfterDisconnect,
								Sound = UISounds.Click
							}
						}
					};
				UniversalPopup.Create(popupParameters);
			}
			else
			{
				// The record is too old to offer a rejoin, so the client just reconnects.
				ApplicationContext.HangarClient.ReconnectToCurrent(null, null, true);
			}
		}
	}
	
	/// <summary>
	/// Declining leaves the remotely remembered squad before reconnecting.
	/// </summary>
	private void OnRejoinCancelClick()
	{
		if (PlayerContext.SquadManager != null)
		{
			PlayerContext.SquadManager.LeaveRemoteLastSquad();
		}
		
		ApplicationContext.HangarClient.ReconnectToCurrent(null, null, true);
	}

	private void SendRequestGetSquadAfterDisconnect()
	{
		if (PlayerContext.SquadManager == null)
		{
			return;
		}

		MenuContext.CoreGameUI.ShowLoadingSplash();
		_rejoinHolder = PlayerContext.SquadManager.RejoinAfterReboot(OnAttemptToRejoinFinished);
	}

	/// <summary>
	/// A successful rejoin shows nothing; outcomes other than Success, Kicked and InBattle still
	/// show a popup, with the Unknown event and no reconnect.
	/// </summary>
	private void OnAttemptToRejoinFinished(SquadRejoinResult result)
	{
		SquadNotificationPopup.SquadStateEvent eventGuid = SquadNotificationPopup.SquadStateEvent.Unknown;

		// The splash from SendRequestGetSquadAfterDisconnect is hidden first, so it also goes away
		// on Success.
		MenuContext.CoreGameUI.HideLoadingSplash();
		switch (result)
		{
			case SquadRejoinResult.Success:
				return;
			case SquadRejoinResult.Kicked:
				eventGuid = SquadNotificationPopup.SquadStateEvent.YouWereKicked;
				ApplicationContext.HangarClient.ReconnectToCurrent(null, null, true);
				break;
			case SquadRejoinResult.InBattle:
				eventGuid = SquadNotificationPopup.SquadStateEvent.SquadInBattle;
				ApplicationContext.HangarClient.ReconnectToCurrent(null, null, true);
				break;
			default:
				break;
		}
		SquadNotificationPopup.Create(eventGuid);
	}

	/// <summary>
	/// Reloading re-arms the loaded handler so the rejoin check runs again after the reload.
	/// </summary>
	private void OnPlayerReloading()
	{
		Player.playerReloadingEvent -= OnPlayerReloading;
		Player.playerLoadedEvent += TryGetSquadAfterDisconnect;
	}
}
