using System;
using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Clans;
using Game.Core;
using Scripts.Utils;

/// <summary>
/// The players the player knows, by player id with how he knows them: his clanmates, fetched
/// afresh from the clan. (Platform and Facebook friends come with the sign-in services, which are
/// never signed in here.)
/// </summary>
public class FriendsManager : Service
{
	private Dictionary<string, SocialFriendInfo> _friends;

	/// <summary>
	/// True when the friends last fetched were any.
	/// </summary>
	public bool HasFriends()
	{
		return _friends != null && _friends.Count > 0;
	}

	/// <summary>
	/// Fetches the friends and hands them on; null when they could not be fetched. Releasing the
	/// holder drops the answer.
	/// </summary>
	public Holder GetFriends(Action<Dictionary<string, SocialFriendInfo>> onLoaded)
	{
		var holder = new SimpleHolder();
		MenuContext.ClanController.UpdateMyClanDetails(() =>
		{
			var friends = new Dictionary<string, SocialFriendInfo>();
			if (MenuContext.ClanController.IsClanMember)
			{
				foreach (ClanParticipant participant in MenuContext.ClanController.MyClanInstance.Participants)
				{
					if (participant.Player != null && participant.Player.Id != Player.id)
					{
						friends[participant.Player.Id] = new SocialFriendInfo(participant.Player, IdentityMask.ClanMember);
					}
				}
			}
			_friends = friends;
			holder.SafeDeliver(() => onLoaded.SafeInvoke(friends));
		}, (status, code, message) => holder.SafeDeliver(() => onLoaded.SafeInvoke(null)));
		return holder;
	}

	public override void End()
	{
		_friends = null;
	}
}
