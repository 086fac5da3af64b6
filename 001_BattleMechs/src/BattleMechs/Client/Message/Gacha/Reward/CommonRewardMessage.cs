/*
 * Base reward record pairing a reward id with its ContentItemInfo. GachaRewardMessage extends it.
 */
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Gacha.Reward;

	[MessagePack.MessagePackObject(true)]
	public class CommonRewardMessage
	{
		[XmlElement("id")]
		public string Id;

    [XmlElement("contentItemInfo")]
    public ContentItemInfo ContentItemInfo;
	}
