/*
 * Describes activated DLC packs for XML only. DlcClientActivate lists packs under rewards
 * elements, and each DlcClientPackActivate gives a name, id, icon id and the ContentItemInfo items
 * it grants.
 */
using BattleMechs.Client.Message.Gacha.Reward;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
    [XmlType(TypeName = "dlcClientActivate")]
    public class DlcClientActivate
    {
        [XmlElement("rewards")]
        public Collection<DlcClientPackActivate> DlcClientPackActivate;
    }

    [XmlType(TypeName = "dlcClientPackActivate")]
    public class DlcClientPackActivate
    {
        [XmlElement("name")]
        public string Name;
 
        [XmlElement("id")]
        public string Id;
        
        [XmlElement("iconId")]
        public string IconId;
      
        [XmlElement("rewardedItems")]
        public Collection<ContentItemInfo> RewardedItems;
    }
}
