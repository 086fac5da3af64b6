/*
 * Quest list state: free skips, skip price, the quests, video ad state, next update time, clan
 * league and its update rewards. ProtoInclude registers QuestEndResult as subtype tag 100, and
 * MessagePack keys members by field name.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using BattleMechs.Client.Message.Gacha.Reward;
using MessagePack;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    [ProtoContract, ProtoInclude(100, typeof(QuestEndResult))]
    [XmlType("questList"), MessagePackObject(true)]
    public class QuestList : AbstractMessage {

	    public int freeSkips;
	    public int skipPrice;

	    [XmlElement]
	    public Collection<QuestInfo> quests;

	    [XmlElement(ElementName="videoAd")]
	    public VideoAdStateMessage VideoAd;
	    
	    [XmlElement(ElementName="nextUpdate")]
	    public long NextUpdate;
	    
	    [XmlElement(ElementName="clanLeague")]
	    public string ClanLeague;
	    
		[XmlElement(ElementName = "clanLeagueUpdateRewards")]
		public List<ContentItemInfo> ClanLeagueUpdateRewards;
	}
}
