using System;
using System.IO;
using BattleMechs.Client.Message;
using GameUI;
using UnityEngine;

namespace Game.Core
{
	/// <summary>
	/// Shares a screenshot of the game (MenuContext.ShareService): the picture is saved as a PNG under
	/// the app's data folder, named after the post's type, for the device's share sheet to take (the
	/// share sheet itself is the device's). The squad shown is only part of the picture.
	/// </summary>
	public class ShareService : Service
	{
		private const string Folder = "Shared";

		public void ShareScreenshot(PostInfo.PostType type, Texture2D screenshot, Collection<IdWithString> squad, Action onSuccess, Action onFail = null)
		{
			try
			{
				var folder = Path.Combine(Application.persistentDataPath, Folder);
				Directory.CreateDirectory(folder);
				File.WriteAllBytes(Path.Combine(folder, type + "-" + DateTime.UtcNow.Ticks + ".png"), screenshot.EncodeToPNG());
			}
			catch (Exception e)
			{
				Debug.LogWarning("ShareService: " + e.Message);
				if (onFail != null)
				{
					onFail();
				}
				return;
			}

			if (onSuccess != null)
			{
				onSuccess();
			}
		}
	}
}
