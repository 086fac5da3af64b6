using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Clans;
using Scripts.Utils;

namespace Game.Core
{
	/// <summary>
	/// Why player profiles could not be had.
	/// </summary>
	public enum GetPlayerProfilesFailReason
	{
	}

	/// <summary>
	/// Player profiles by id, as the clan lists ask for them: through the profile cache
	/// (ApplicationContext.PlayerProfileStorageService), handed over by id.
	/// </summary>
	public class ProfileManager
	{
		public delegate void OnSuccess(Holder holder, Dictionary<string, PlayerProfile> profiles);

		public delegate void OnFail(Holder holder, GetPlayerProfilesFailReason reason);

		/// <summary>
		/// A request still pending in holder is released first; holder then holds the new one.
		/// </summary>
		public void GetPlayerProfile(string playerId, OnSuccess onSuccess, OnFail onFail, ref Holder holder, bool forceUpdate)
		{
			holder.SafeRelease();
			var request = new SimpleHolder();
			holder = request;
			ApplicationContext.PlayerProfileStorageService.GetPlayerProfile(playerId, (cacheHolder, profiles) =>
			{
				if (request.IsReleased)
				{
					return;
				}
				var byId = new Dictionary<string, PlayerProfile>();
				profiles.ForEach(profile => byId[profile.Player.Id] = profile);
				onSuccess(request, byId);
			});
		}
	}
}
