/*
 * Settings fields covering matchmaking player counts and level ranges, wait and reconnection
 * timings, bot timings, premium popup and offer values, rename price, quest limits and locations.
 * XmlSerializer fills each public field from the element with the same name.
 */
using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
	[XmlTypeAttribute(TypeName = "customParamsMessage")]
	[Serializable]
	public class CustomParamsMessage
	{
		public int minPlayerCount;
		public int maxPlayerCount;
        public double matchPlayersInterval;
		public int maxLevel;
		public int minLevelRange;
		public int maxLevelRange;
		public int playerCountStep;
		public double maxWaitTime;
		public double newGroupMatchingDelay;
		public double matchedConfirmationTimeout;
        public double reconnectionInterval;
        public double reconnectionOnFailInterval;
        public int serverIndex;
        public int premiumPopupRepeat;
        public bool isOldMatching;
        public int premiumPopupLevel;
        public int premiumPercentage;
        public int premium499cDays;
        public int premium999cDays;
        public int maxGamesWithBots;
        public int renamePriceHard;
        public int maxQuestAdditionalCount;
        public int maxQuestFreeSkips;
		/// <summary>
		/// [XmlElement] makes botWaitTimings, scoresDecreaseDeltas and locations read as repeated
		/// elements named after the field, with no wrapper element.
		/// </summary>
		[XmlElement]
		public int[] botWaitTimings;
		[XmlElement]
		public Collection<int> scoresDecreaseDeltas;
		[XmlElement]
		public Collection<String> locations;
        /// <summary>
        /// This is the only field here whose name states a unit; the double timing fields carry no
        /// unit in this code.
        /// </summary>
        public int gameMaxOpenTimeMillis;
        public bool notShowQuestsButton;
        public int questsAvailableSince;
	}
}
