/*
 * Obsolete settings for one game mode: name and type strings, an enable flag and feature flags,
 * and start and finish times as longs. String constants cover mode names and types.
 */
using System;
using MessagePack;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
    [Obsolete]
    [XmlType("modeParams")]
    [MessagePackObject(true)]
    public class ModeParams
    {
        /// <summary>
        /// The text differs from the name: Domination is "KingOfHill", separate from
        /// KingOfTheHill's "KingOfTheHill", while DominationV2 uses "Domination".
        /// </summary>
        public const string Domination = "KingOfHill";
	    public const string DominationV2 = "Domination";
		public const string BeaconRush = "BeaconRush";
		public const string TeamDeathmatch = "TeamDeathmatch";
		public const string KingOfTheHill = "KingOfTheHill";
		public const string FreeForAll = "FreeForAll";
		public const string TypeUnknown = "Unknown";
		public const string TypeWithBots = "WithBots";
		public const string TypeDefault = "Default";
	    public const string TypeSkirmish = "Skirmish";

        public string modeName;

        public string modeType;

        public bool modeEnabled;

        [XmlElement("newMode")]
        public bool NewMode;

        [XmlElement("availableForSquads")]
        public bool AvailableForSquads;

        [XmlElement("leagueScoresEnabled")]
        public bool LeagueScoresEnabled;

        public long modeStart;

	    public long modeFinish;
    }
}
