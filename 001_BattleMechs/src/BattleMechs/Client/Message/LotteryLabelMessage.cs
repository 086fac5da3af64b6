/*
 * Label settings for a lottery: an on flag, two text lines, two int values and a style name, all
 * under lowercase XML names.
 */
using System.Xml.Serialization;
using MessagePack;

namespace BattleMechs.Client.Message
{
    [XmlType("lotteryLabelMessage")]
    [MessagePackObject(true)]
    public class LotteryLabelMessage
    {
        /// <summary>
        /// Nothing here ties the other fields to this flag; they are set and read independently.
        /// </summary>
        [XmlElement(ElementName = "labelOn")]
        public bool LabelOn;

        [XmlElement(ElementName = "labelLine1")]
        public string LabelLine1;

        [XmlElement(ElementName = "labelLine2")]
        public string LabelLine2;

        [XmlElement(ElementName = "labelValue1")]
        public int LabelValue1;

        [XmlElement(ElementName = "labelValue2")]
        public int LabelValue2;

        [XmlElement(ElementName = "labelStyle")]
        public string LabelStyle;
    }
}
