/*
 * protobuf-net contract holding short counters for one BattleBuffKind: a total, a personal count
 * and a clan count.
 */
using System.Xml.Serialization;
using ProtoBuf;
  
namespace BattleMechs.Client.Message.Buff;
  
	[ProtoContract]
	public class ClientBuffInfo
	{
		/// <summary>
		/// Tags 1 to 4 are the wire keys, and renumbering them breaks data written with the old
		/// tags.
		/// </summary>
		[ProtoMember(1)]
		public BattleBuffKind Kind;

		[ProtoMember(2)]
		public short Total;

		[ProtoMember(3)]
		public short Personal;

		[ProtoMember(4)]
		public short Clan;
	}
