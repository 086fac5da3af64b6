/*
 * Referral records one invited player with registration time, influence, store and social ids.
 * ReferralInfoMessage totals counts and rewards for invited players, posts and sent invites, and
 * lists the invitees. Both are protobuf-net contracts with no XML attributes.
 */
using System.Collections.Generic;
using ProtoBuf;
using BattleMechs.Client.Api.V1.Players;

namespace BattleMechs.Client.Message
{
	[ProtoContract]
	public class Referral
	{
        public const string AppStore = "appstore";
        public const string GooglePlay = "googleplay";
        public const string Amazon = "amazon";

        [ProtoMember(1)]
		public Api.V1.Players.Player Invitee;

		[ProtoMember(2)]
		public long RegisterTime;

		[ProtoMember(3)]
		public int Influence;

		[ProtoMember(4)]
		public string StoreName;

		[ProtoMember(5)]
		public string SocialId;
	    
	    /// <summary>
	    /// Store is a separate field from StoreName and has its own protobuf number, 6.
	    /// </summary>
	    [ProtoMember(6)]
	    public string Store;

		public Referral()
		{
		}

	    /// <summary>
	    /// Leaves Store null; use the six-argument form to set it too.
	    /// </summary>
	    public Referral(Api.V1.Players.Player invitee, long registerTime, int influence, string storeName, string socialId)
		{
			Invitee = invitee;
			RegisterTime = registerTime;
			Influence = influence;
			StoreName = storeName;
			SocialId = socialId;
		}

        public Referral(Api.V1.Players.Player invitee, long registerTime, int influence, string storeName, string socialId, string store)
        {
            Invitee = invitee;
            RegisterTime = registerTime;
            Influence = influence;
            StoreName = storeName;
            SocialId = socialId;
            Store = store;
        }
	}

	[ProtoContract]
	public class ReferralInfoMessage
	{
		/// <summary>
		/// Counts are stored as int, while the matching rewards are long.
		/// </summary>
		[ProtoMember(1)]
		public int InviteePlayerCount;

		[ProtoMember(2)]
		public long InviteePlayerReward;

		[ProtoMember(3)]
		public int InvitePostCount;

		[ProtoMember(4)]
		public long InvitePostReward;

		[ProtoMember(5)]
		public int SentInviteCount;

		[ProtoMember(6)]
		public long SentInviteReward;

		[ProtoMember(7)]
		public List<Referral> Invitees;

		public ReferralInfoMessage()
		{
		}

		/// <summary>
		/// Keeps a reference to the given invitees list, so later changes to that list show up
		/// here.
		/// </summary>
		public ReferralInfoMessage(int inviteePlayerCount, long inviteePlayerReward, int invitePostCount, long invitePostReward, int sentInviteCount, long sentInviteReward, List<Referral> invitees)
		{
			InviteePlayerCount = inviteePlayerCount;
			InviteePlayerReward = inviteePlayerReward;
			InvitePostCount = invitePostCount;
			InvitePostReward = invitePostReward;
			SentInviteCount = sentInviteCount;
			SentInviteReward = sentInviteReward;
			Invitees = invitees;
		}
	}
}
