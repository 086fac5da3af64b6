/*
 * XML record of battle chest rewards for one league type and division. Acquired rewards and video
 * ad rewards are kept as separate ContentItemInfo collections, next to a LimitReward flag.
 */
using System;
using System.Xml.Serialization;
using BattleMechs.Client.Message.Gacha.Reward;

namespace BattleMechs.Client.Message.Chest;

	public class BattleChestRewardMessage
	{
		[XmlElement ("leagueType")]
		public string LeagueType;

		[XmlElement ("leagueDivision")]
		public int LeagueDivision;

		[XmlElement ("limitReward")]
		public bool LimitReward;

		[XmlElement ("acquiredRewards")]
		public Collection<ContentItemInfo> AcquiredRewards;

		[XmlElement ("videoAdRewards")]
		public Collection<ContentItemInfo> VideoAdRewards;

		/// <summary>
		/// The field is marked obsolete, so any code still reading ChestCount gets a compiler
		/// warning.
		/// </summary>
		[XmlElement ("chestCount")]
    [Obsolete("Удалить после релиза 3.8.0, больше не используется")]
		public int ChestCount;
	}
