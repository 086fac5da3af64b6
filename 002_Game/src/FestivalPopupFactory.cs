/*
 * Turns a festival popup notification into a ready popup window. The notification's mode picks a
 * prefab path, the prefab is instantiated, and its Window component receives the notification as
 * its model. A mode without a path, or a failed instantiation, yields null instead of a window.
 */
using System;
using UnityEngine;
using Game.Inbox;

public static class FestivalPopupFactory
{
	private const string AnnouncementKey = "UI/Popups/Festival/FestivalAnnouncePopup_";

	private const string AnnouncementBeginnerKey = "UI/Popups/Festival/FestivalBeginerPopup";

	private const string AnnouncementEndedKey = "UI/Popups/Festival/FestivalFinishPopup";

	private const string AnnouncementAboutToFinishKey = "UI/Popups/Festival/FestivalAboutToFinishPopup";

	private const string AnnouncementStartKey = "UI/Popups/Festival/FestivalStartPopup";

	/// <summary>
	/// The Window on the prefab must also implement IFestivalInfoPopup, because the cast throws
	/// otherwise.
	/// </summary>
	public static GameUI.Window Create<T>(T notification) where T : FestivalPopupNotification
	{
		GameObject popupAsset = Create(notification.Mode);
	    if (popupAsset == null)
	    {
	        return null;
	    }

	    GameUI.Window popup = popupAsset.GetComponent<GameUI.Window>();
		
		((GameUI.IFestivalInfoPopup)popup).SetModel(notification);
		
	    return popup;
	}

	private static GameObject Create(GameUI.FestivalPopupMode mode)
	{
		string asset1 = String.Empty;
		switch (mode)
		{
			case GameUI.FestivalPopupMode.AnnouncementFirst:
			case GameUI.FestivalPopupMode.AnnouncementSecond:
				// Both announcement modes share one prefab family, chosen by appending
				// Player.popUpArt to the prefix.
				asset1 = AnnouncementKey + Player.popUpArt;
				break;
			case GameUI.FestivalPopupMode.Start:
				asset1 = AnnouncementStartKey;
				break;
			case GameUI.FestivalPopupMode.AboutToFinish:
				asset1 = AnnouncementAboutToFinishKey;
				break;
			case GameUI.FestivalPopupMode.Finish:
				asset1 = AnnouncementEndedKey;
				break;
			case GameUI.FestivalPopupMode.Beginner:
				asset1 = AnnouncementBeginnerKey;
				break;
			// Modes not listed keep the empty path and end in the null return below.
			default:
				break;
		}
		
		if (string.IsNullOrEmpty(asset1))
	    {
	        return null;
	    }
		
		var popupAsset = UIUtils.InstantinateElement(asset1);
		if(popupAsset == null)
		{
			return null;
		}

	    return popupAsset;
	}
}
