/*
 * Player profile view: name, level, tag, clan, battle records and averages, win statistics, a view
 * of each mech, social id, last hangar preset and country flag. The BeanWithId base supplies the
 * id, and the class's own fields use protobuf tags 1 to 18.
 */
using BattleMechs.Client.Message;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
	[ProtoContract]
    [XmlType("playerViewMessage")]
	public class PlayerViewMessage : BeanWithId {
		[ProtoMember(1)]
		public string name;
		[ProtoMember(2)]
		public int level;
		[ProtoMember(3)]
		public string tag;
		[ProtoMember(4)]
		public int exp;
		[ProtoMember(5)]
		public long score;
		[ProtoMember(6)]
		public string clanId;
		[ProtoMember(7)]
		public int winsByYear;
		[ProtoMember(8)]
		public int destroyedMechRecord;
		[ProtoMember(9)]
		public int damageRecord;
		[ProtoMember(10)]
		public int silverRecord;
		[ProtoMember(11)]
		public double destroyedMechByBattle;
		[ProtoMember(12)]
		public int damageByBattle;
		[ProtoMember(13)]
		public int winPercentage;
		[ProtoMember(14)]
		public int winsSeries;
        
		/// <summary>
		/// XmlElement puts each MechViewMessage directly under the player element as a repeated
		/// mechs element, with no wrapper.
		/// </summary>
		[ProtoMember(15)]
		[XmlElement]
		public Collection<MechViewMessage> mechs;

		[ProtoMember(16)]
		public string fbId;

		[ProtoMember(17)]
        [XmlElement("lastHangarPreset")]
		public int LastHangarPreset;
        
        [ProtoMember(18)]
        [XmlElement("countryFlag")]
		public string CountryFlag;
	}
}
