/*
 * Chest reward record readable as XML and as MessagePack. BattleChestInfoMessage and
 * ChestRewardMessage extend it.
 */
using System;
using System.Xml.Serialization;
using BattleMechs.Client.Message.Gacha.Reward;

namespace BattleMechs.Client.Message.Chest;

	/// <summary>
	/// With true, the MessagePack keys are the member names. Renaming a field therefore changes its
	/// MessagePack key, while its XML name stays fixed by XmlElement.
	/// </summary>
	[MessagePack.MessagePackObject(true)]
	public class AChestRewardMessage
	{
		[XmlElement("leagueType")]
		public string LeagueType;

		[XmlElement("leagueDivision")]
		public int LeagueDivision;

		[XmlElement("contents")]
		public Collection<ContentItemInfo> Contents;

		[Obsolete]
		[XmlElement("shardsDelta")]
		public int ShardsDelta;

		/// <summary>
		/// The expected values are the ChestStatus constants.
		/// </summary>
		[XmlElement("status")] //BLOCKED/CURRENT/OPENED
		public string Status;

		[XmlElement("shardsLabelUI")]
		public string ShardsLabelUI;
	}
