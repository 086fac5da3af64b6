// Stands in for Unity's Social API (Game Center / Google Play achievements): the local user is never signed in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	/// <summary>A local user who stays signed out: every sign-in attempt fails.</summary>
	internal sealed class SignedOutUser : ILocalUser
	{
		public string userName
		{
			get { return string.Empty; }
		}

		public string id
		{
			get { return string.Empty; }
		}

		public bool authenticated
		{
			get { return false; }
		}

		public void Authenticate(Action<bool> callback)
		{
			callback(false);
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		private static readonly ILocalUser LocalUser = new SignedOutUser();

		public static ILocalUser localUser
		{
			get { return LocalUser; }
		}

		/// <summary>Progress can't be reported without a signed-in user; the callback hears false.</summary>
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			callback?.Invoke(false);
		}

		/// <summary>Without a signed-in user there is no achievements screen to show.</summary>
		public static void ShowAchievementsUI()
		{
			Debug.Log("ShowAchievementsUI: the local user is not authenticated");
		}
	}
}
