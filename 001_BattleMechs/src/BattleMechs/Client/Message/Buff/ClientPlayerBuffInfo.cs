/*
 * protobuf-net contract that ties a session id to its ClientBuffInfo array and its MechStats,
 * under tags 1 to 3.
 */
using ProtoBuf;
using System.Xml.Serialization;
using BattleMechs.Client.Message.Battle.Stats;
  
namespace BattleMechs.Client.Message.Buff;
  
	[ProtoContract]
	public class ClientPlayerBuffInfo
	{
		[ProtoMember(1)]
		public int SessionId;

		[ProtoMember(2)]
		public ClientBuffInfo[] BuffsList;

		[ProtoMember(3)]
		public MechStats MechStats;
	}
