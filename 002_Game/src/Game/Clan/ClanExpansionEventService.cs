using System;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Festival;
using Game.Core;

namespace Game.Clan
{
	/// <summary>
	/// The clan expansion event: a festival activity that offers the player's clan a larger
	/// capacity (ExtendClanCapacityActivity in the clan's festival info).
	/// </summary>
	public class ClanExpansionEventService : Service
	{
		/// <summary>
		/// Answers whether the event runs for the player's clan, through the holder (a released
		/// holder gets no answer). Outside a clan, or when the server can't tell, it doesn't.
		/// </summary>
		public void IsEventActive(Holder holder, Action<bool> onResult)
		{
			if (!MenuContext.ClanController.IsClanMember)
			{
				holder.SafeDeliver(() => onResult(false));
				return;
			}
			RestApiClient.ClanResource.GetFestivalInfo(
				info => holder.SafeDeliver(() => onResult(info != null && info.Activities != null && info.Activities.ExtendClanCapacityActivity != null)),
				(status, code, message) => holder.SafeDeliver(() => onResult(false)));
		}
	}
}
