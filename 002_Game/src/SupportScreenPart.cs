/*
 * Support request form that submits tickets through the Zendesk SDK. On show it pre-fills the
 * saved email, authorizes anonymously when that email is valid, and hooks up the validators and
 * screenshot events; on hide it unhooks them. OnSubmit validates the three fields. If a screenshot
 * is attached, it checks the file, uploads it as base64 and sends the request only once a token
 * comes back; otherwise it sends the request directly. SendRequest adds player and device details
 * to the description and tags, and RequestCallback reports the result.
 */
using System;
using Game.Core;
using UnityEngine;
using GameUI;
using System.Collections.Generic;
using System.IO;
using Game.Diagnostics;
using System.Text.RegularExpressions;
using Rest.Core.Locations;
using Game.Locations;
using Game.Locations.Client.Core;
using System.Collections;
using ZendeskSDK;

public class SupportScreenPart : GameUI.BaseUIScreenPart
{
	[SerializeField]
	BaseCustomInputField Topic;
	[SerializeField]
	BaseCustomInputField Email;
	[SerializeField]
	BaseCustomInputField Description;
	[SerializeField]
	ImagePicker ImagePicker;
	[SerializeField]
	ButtonForPopup _sendButton;
	
	/// <summary>
	/// Token returned by the attachment upload. SendRequest attaches it, and it is cleared after a
	/// successful request.
	/// </summary>
	private string _uploadedFileToken;
	/// <summary>
	/// Set by Authorize according to email validity; CheckAttachment blocks any upload while it is
	/// false.
	/// </summary>
	private bool _authorized = false;
	private string _attachmentPath;

	const string _requestCreationFailed = "hangar/support/message_sent_fail";
	const string _requestCreationSuccess = "hangar/support/message_sent_success";

	const int ReachedFileSizeLimit = 413;
	/// <summary>
	/// 10 × 1024 × 1024 bytes.
	/// </summary>
	const int UploadLimitByteSize = 10485760;

	/// <summary>
	/// Key read from the upload response hashtable.
	/// </summary>
	const string TokenKey = "token";

	public void OnBackButtonClicked()
	{
		MenuContext.CoreGameUI.UIRoot.ScreensManager.ShowPrevScreen(true);
	}

	protected override void OnShowActions()
	{
		Email.SetValue (Player.EmailForSupport);
		// Authorizing after the email is pre-filled means a previously saved valid email
		// authorizes right away.
		Authorize ();
		Topic.ValidationRule += ValidateTopic;
		Email.OnEndEdit += OnEmailEndEdit;
		Email.ValidationRule += ValidateEmail;
		Description.ValidationRule += ValidateDescription;
		ImagePicker.OnScreenshotLoaded += OnScreenshotSelected;
		ImagePicker.OnScreenshotRemoved += OnScreenshotRemoved;

		Player.LoadLightInfo ();
	}

	protected override void OnHideActions()
	{
		Topic.ValidationRule -= ValidateTopic;
		Email.ValidationRule -= ValidateEmail;
		Email.OnEndEdit -= OnEmailEndEdit;
		Description.ValidationRule -= ValidateDescription;
		ImagePicker.OnScreenshotLoaded -= OnScreenshotSelected;
		ImagePicker.OnScreenshotRemoved -= OnScreenshotRemoved;
	}

    public void OnSubmit()
	{
		// The non-short-circuit & makes all three Validate calls run even when an earlier one
		// fails.
		if (Topic.Validate() & Email.Validate() & Description.Validate())
		{
			if(!string.IsNullOrEmpty(_attachmentPath))
			{
				// When CheckAttachment returns false, nothing is sent. Only an oversized file
				// shows an error.
				if(CheckAttachment())
				{
					// SendRequest runs as the upload callback, so the token is set before the
					// request is built.
					UploadScreenshot(SendRequest);
				}
			}
			else
			{
				SendRequest();
			}
		}
	}

	private void SendRequest()
	{
		_sendButton.ShowLoading();
		ImagePicker.LockUnlockSelector(true);
		// The tags are the build's support tag, the selected topic value and any helpdesk groups.
		List<String> tags = new List<string>{BuildSettings.BuildInfo.CurrentConfig.ClientSupportTag, Topic.GetValue()};
		if(Player.helpdeskGroups != null)
		{
			tags.AddRange(Player.helpdeskGroups);
		}

		string desc = Description.GetText() + "\n\n____________________________";

		string serverId = string.Format ("serverId : {0}", Player.id);
		string language = string.Format ("Language : {0}", Application.systemLanguage);
		string operatingSystem = string.Format ("operatingSystem : {0}", SystemInfo.operatingSystem);
		string deviceModel = string.Format ("deviceModel : {0}", SystemInfo.deviceModel);
		string nickname = string.Format ("nickname : {0}", Player.name);
		string statusString = GetUserStatusString ();
		// The result is the text, a line of underscores, then nickname, serverId and language on
		// separate lines, then "operatingSystem : X|deviceModel : Y", then the status line.
		desc = string.Format ("{0}\n{1}\n{2}\n{3}\n{4}|{5}\n{6}", desc, nickname, serverId, language, operatingSystem, deviceModel, statusString);
		
		var request = new ZDKCreateRequest (Email.GetText (), Topic.GetText(), desc, tags.ToArray ());
		if (!string.IsNullOrEmpty (_uploadedFileToken)) 
		{
			request.Attachments = new string[]{ _uploadedFileToken };
		}
		ZDKRequestProvider.CreateRequest (request, RequestCallback);
	}

	private string GetUserStatusString()
	{
		string canPostStringTemplate = "FB_C: {0} ; FB_Fr: {1} \n";
		// Reports the Facebook login flag and the "user_friends" permission status; the template
		// ends with a newline.
		return string.Format (canPostStringTemplate, Facebook.Unity.FB.IsLoggedIn, MenuContext.FacebookService.GetPermissionStatus("user_friends"));
	}

	private void RequestCallback(Hashtable list, ZDKError error)
	{
		// On failure, the button and picker are unlocked for another try and the uploaded token is
		// kept.
		if (error != null) 
		{
			UniversalPopup.CreateSimple (Game.Localization.Localization.GetText (_requestCreationFailed, false));
			_sendButton.HideLoading();
			ImagePicker.LockUnlockSelector(false);
			return;
		}
		// On success the picker stays locked, and closing the popup goes back to the previous
		// screen.
		_uploadedFileToken = string.Empty;
		UniversalPopup.CreateSimple(Game.Localization.Localization.GetFormattedText (_requestCreationSuccess, Email.GetText()), OnBackButtonClicked);
		_sendButton.HideLoading();
	}

	private void OnEmailEndEdit()
	{
		Authorize ();
	}

	private void OnScreenshotSelected(string path)
	{
		_attachmentPath = path;
	}

	private void OnScreenshotRemoved() 
	{
		_attachmentPath = string.Empty;
	}

	private bool CheckAttachment()
	{
		if (string.IsNullOrEmpty (_attachmentPath) || !File.Exists (_attachmentPath)) 
		{
			return false;
		}
		FileInfo finfo = new FileInfo (_attachmentPath);
		// The comparison is strict, so a file of exactly 10485760 bytes passes.
		if (finfo.Length > UploadLimitByteSize)
		{
			ImagePicker.ShowError();
			return false;
		}
		if(!_authorized)
		{
			return false;
		}
		return true;
	}

	private void UploadScreenshot(Action onUploadFinished)
	{
		// The whole file is read into memory; the base64 form is about a third larger.
		byte[] bytes = File.ReadAllBytes(_attachmentPath);
		string screenshotInBase64 = Convert.ToBase64String(bytes);
		_sendButton.ShowLoading();
		ImagePicker.LockUnlockSelector(true);
		// The file name is the last '/' segment of the path. A file with that name in external
		// storage is deleted before the upload and again in the callback.
		string filename = RemoveFileCreatedByZDK (GetFilenameFromPath (_attachmentPath));
		// The content type is always "image/png", whatever the file actually is.
		ZDKUploadProvider.UploadAttachment(screenshotInBase64, filename, "image/png", delegate(Hashtable list, ZDKError error) 
		{   
			RemoveFileCreatedByZDK (filename);
			ImagePicker.LockUnlockSelector(false);
			if (error != null) 
			{
				ImagePicker.ShowError();
				_sendButton.HideLoading();
				return;
			}
			// The upload counts as successful only when the response holds a token; otherwise it
			// is handled like an error.
			if (list != null && list[TokenKey] != null)
			{
				_uploadedFileToken = list[TokenKey].ToString();
				if(onUploadFinished != null)
				{
					onUploadFinished();
				}
			}
			else
			{
				ImagePicker.ShowError();
				_sendButton.HideLoading();
			}
		});
	}

	private string RemoveFileCreatedByZDK (string filename)
	{
		string path = NativeUtils.GetExternalStoragePath () + "/";
		if (Directory.Exists (path)) 
		{
			if (File.Exists (path + filename)) 
			{
				File.Delete (path + filename);
			} 
		} 
		return filename;
	}

	private bool ValidateTopic()
	{
		return !string.IsNullOrEmpty(Topic.GetValue());
	}
	private bool ValidateEmail ()
	{
		if (string.IsNullOrEmpty (Email.GetText ())) 
		{
			return false;
		}
		Match match = Regex.Match(Email.GetText(), @"[^\s@]+@[^\s@]+\.[^\s@]+");	
		if(!match.Success)
		{
			return false;
		}
		// A successful validation also saves the email to Player.EmailForSupport.
		Player.EmailForSupport = Email.GetText ();
		return true;
	}

	private bool ValidateDescription()
	{
		// At least 10 characters are required; "123456789" fails.
		return !string.IsNullOrEmpty (Description.GetText ()) && Description.GetText().Length >= 10;
	}

	private string GetFilenameFromPath(string path)
	{
		// Only '/' separates segments; a path without one returns whole.
		string[] splittedPath = path.Split (new char[]{ '/' });
		return splittedPath [splittedPath.Length - 1];
	}

	private void Authorize()
	{
        if (ValidateEmail())
		{
			// Authenticates with the player's name and the typed email.
			ZDKConfig.AuthenticateAnonymousIdentity(Player.name, Email.GetText());
			_authorized = true;
		}
		else
		{
			_authorized = false;
		}
	}
}
