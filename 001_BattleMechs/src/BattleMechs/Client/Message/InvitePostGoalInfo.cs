/*
 * Message data for an invite-post goal, mapped for both XML and protobuf, listing mechs by type id
 * and localization key.
 */
namespace BattleMechs.Client.Message {
	using ProtoBuf;
	using System.Collections.ObjectModel;
	using System.Xml.Serialization;
	
	
	[System.Xml.Serialization.XmlTypeAttribute("invitePostGoalInfo")]
	[ProtoContract()]
	public class InvitePostGoalInfo {
		
		/// <summary>
		/// XML writes each entry as a repeated "mechs" element with no wrapping element.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("mechs")]
		[ProtoMember(1)]
		public Collection<MechData> mechs;
		
		[System.Xml.Serialization.XmlTypeAttribute("mechData")]
		[ProtoContract()]
		public class MechData {
			
			/// <summary>
			/// Field numbers, not declaration order, identify these on the protobuf wire.
			/// </summary>
			[ProtoMember(1)]
			public string typeId;
			
			[ProtoMember(2)]
			public string localizationKey;
		}
	}
}
