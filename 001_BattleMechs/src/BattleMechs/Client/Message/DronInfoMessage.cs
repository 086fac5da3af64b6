using BattleMechs.Client.Message;
using System.Xml.Serialization;
using ProtoBuf;
using MessagePack;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// Holds the state of one dron: its id and type, end and next-reward times as longs, rewards
    /// left, and hard, soft and rp amounts per reward period with its length.
    /// </summary>
    [ProtoContract]
	[XmlType("dronInfoMessage")]
    [MessagePack.MessagePackObject(true)]
    public class DronInfoMessage
    {
        [ProtoMember(1)]
		public string id;
		
		[ProtoMember(2)]
		public string dronType;
		
		[ProtoMember(3)]
		public long endTime;
		
		[ProtoMember(4)]
		public int rewardsLeft;
		
		[ProtoMember(5)]
		public long nextRewardTime;
		
		[ProtoMember(6)]
		public int hardPerPeriod;
		
		/// <summary>
		/// Soft is a long while hard and rp are ints, matching FullPlayer's softMoney and hardMoney
		/// types.
		/// </summary>
		[ProtoMember(7)]
		public long softPerPeriod;
		
		[ProtoMember(8)]
		public int rpPerPeriod;
		
		[ProtoMember(9)]
		public int dronRewardPeriod;
    }
}
