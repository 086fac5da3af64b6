/*
 * Registers the player with advertising campaigns on the server, at most once per campaign and
 * player. Campaign IDs that arrive before the player is loaded are queued, then flushed when the
 * player-loaded event fires. Each registration first looks up the Android advertising ID on a
 * worker thread, then sends the request on the main thread. A PlayerPrefs marker written on
 * success stops the same campaign being sent again.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using ZENRIVAN.Logs;
using PS.NativeServices;
using Debug = UnityEngine.Debug;
using Game.Localization;
using GameUI;
using UnityEngine;

public class AppsFlyerService : global::Game.Core.Service
{
	private const string ErrorTitleTag = "hangar/welcome_bonus/conditions_not_met_popup_title";
	private const string ErrorDescTag  = "hangar/welcome_bonus/conditions_not_met_popup_text";
	
	/// <summary>
	/// Campaign IDs received before the player loaded; OnPlayerLoaded registers each one and then
	/// clears the list.
	/// </summary>
	private readonly List<string> _delayedRegisterIds = new List<string>(); 
	
	public override void Begin()
	{
		AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY");
		AppsFlyer.setAppID("YOUR_APP_ID");
		Player.playerLoadedEvent += OnPlayerLoaded;
	}

	public override void End()
	{
		Player.playerLoadedEvent -= OnPlayerLoaded;
	}

	private void RegisterAdvertising(string campaignId)
	{
		// The marker key includes Player.id, so the same campaign can still register for a
		// different player on this device.
		if (PlayerPrefs.HasKey(GetCampaingKey(campaignId)))
		{
			return;
		}
		
		if (campaignId != null)
		{
			Action<IdWithMessage> registerAdvertisingSuccess = (message) =>
			{
				RegisterAdvertisingSuccess(message);
				// The marker is written only in the success callback, so a failed registration is
				// retried the next time the ID arrives.
				PlayerPrefs.SetInt(GetCampaingKey(campaignId), 0);
				PlayerPrefs.Save();
			};
			FetchAdsId(adsId =>
			{
				RestApiClient.CommonResource.RegisterAdvertising(campaignId, AppsFlyer.getAppsFlyerId(), adsId, registerAdvertisingSuccess, RegisterAdvertisingFail);
			});
		}
	}
	
	private void RegisterAdvertisingSuccess(IdWithMessage message)
	{
		Player.LoadLightInfo();
	}
	
	private void RegisterAdvertisingFail(int status, ResponseError code, ErrorMessage message)
	{
		// Only the player-level error shows a popup; every other failure is dropped silently.
		if (code == ResponseError.ERR_ADVERTISING_INVITE_PLAYER_LEVEL)
		{
			string title = Localization.GetText(ErrorTitleTag);
			string desc  = Localization.GetText(ErrorDescTag);
			ErrorPopup.Create(desc, null, title);
		}
	}

	private void FetchAdsId(Action<string> onComplete)
	{
		UnityThreadHelper.EnsureHelper();
		
		// The Java lookup runs on its own thread so it does not block the main thread.
		Thread thread = new Thread(() =>
		{
			// Stays empty if any step fails or the class is missing, and onComplete is still
			// called with the empty string.
			var adsId = string.Empty;
			try
			{
				// The thread must be attached to the JVM before JNI calls; the finally block
				// detaches it even when a call throws.
				AndroidJNI.AttachCurrentThread();
				
				var client = PlatformManagement.LoadJavaClass("com.google.android.gms.ads.identifier.AdvertisingIdClient");
				if (client != null)
				{
					AndroidJavaClass playerClass = PlatformManagement.LoadJavaClass("com.unity3d.player.UnityPlayer");
					AndroidJavaObject currentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
					AndroidJavaObject info = client.CallStatic<AndroidJavaObject>("getAdvertisingIdInfo", currentActivity);
					if (info != null)
					{
						adsId = info.Call<string>("getId");
					}
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				AndroidJNI.DetachCurrentThread();
			}

			// The result goes back to the main thread through the dispatcher prepared by
			// EnsureHelper before the worker starts.
			UnityThreadHelper.Dispatcher.Dispatch(() =>
			{
				onComplete(adsId);
			});
		});
		
		thread.Start();
	}
	
	public void SetCampaignId(string id)
	{
		// This only drops duplicates that are still queued; once the player is loaded, the
		// PlayerPrefs marker handles repeats.
		if (_delayedRegisterIds.Contains(id))
		{
			return;
		}
		
		if (Player.isLoaded)
		{
			RegisterAdvertising(id);
		}
		else
		{
			_delayedRegisterIds.Add(id);
		}
	}

	private string GetCampaingKey(string id)
	{
		return $"{id};{Player.id}";
	}
	
	private void OnPlayerLoaded()
	{
		foreach (var id in _delayedRegisterIds)
		{
			RegisterAdvertising(id);
		}
		_delayedRegisterIds.Clear();
		AppsFlyer.setCustomerUserID(Player.id);
	}
}
