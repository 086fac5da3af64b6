/*
 * Describes one festival: its active window, its announcement window, start bonus, currency and
 * gold chests, under protobuf tags 1–11. The Obsolete attribute makes each use raise a compiler
 * warning.
 */
using MessagePack;
using ProtoBuf;
using System.Xml.Serialization;
using BattleMechs.Client.Message.Offer;
using System;
namespace BattleMechs.Client.Message
{
	[Obsolete]
	[MessagePackObject(true)]
	[ProtoContract]
	[XmlType("festivalParamsMessage")]
	public class FestivalParamsMessage 
	{
		[ProtoMember(1)]
		public string id;
		
		[ProtoMember(2)]
		public string type;
		
		[ProtoMember(3)]
		public long fromTime;
		
		[ProtoMember(4)]
		public long toTime;
		
		/// <summary>
		/// MessagePack keys this field by its exact member name, so renaming it changes the wire
		/// key.
		/// </summary>
		[ProtoMember(5)]
		public long anounceStart;
		
		[ProtoMember(6)]
		public long announceEnd;
		
		[ProtoMember(7)]
		public bool ghostsEnabled;
		
		[ProtoMember(8)]
		public long startBonus;
		
		[ProtoMember(9)]
		public string currencyId;
		
		[ProtoMember(10)]
		public bool highlightEntryPoint;
		
		[ProtoMember(11)]
		public int goldChestsAvailable;
	}
}
