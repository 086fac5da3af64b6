/*
 * A Unity component whose handler answers a watch state change by showing a no-connection popup.
 */
using System;

using UnityEngine;

using PlayerScores;
using WatchService;
using WatchService.Ios;

using Photon;

using GameUI;
using Game;

using DailyGifts;


public class WatchServiceCallbacks : MonoBehaviour 
{
	private static Action cri;
	
	private void WatchStateChanged(string command)
	{
		// The command string is not read, so every call shows this popup with Player.Reload as its
		// callback.
		ErrorPopup.CreateNoConnection(Player.Reload);
   	}
}
