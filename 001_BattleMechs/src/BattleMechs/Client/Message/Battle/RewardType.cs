/*
 * Catalogue of reward type strings kept as public string constants rather than an enum. A value
 * read from a message can be compared with ==, which is ordinal and case-sensitive. Each value is
 * its constant's name in upper snake case, including the PascalCase names such as KillsTrophy.
 */
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Battle
{
    /// <summary>
    /// Constants are compiled into every assembly that uses them, so a changed value needs those
    /// callers rebuilt. Renaming a field alone leaves the wire string unchanged.
    /// </summary>
    public class RewardType
    {
        public const string MECH_DAMAGE = "MECH_DAMAGE";
        public const string MECH_CRITICAL_DAMAGE = "MECH_CRITICAL_DAMAGE";

        public const string MECH_DESTROYED = "MECH_DESTROYED";
        public const string DESTROYING_ASSIST = "DESTROYING_ASSIST";

        public const string FLAG_INSTALLATION = "FLAG_INSTALLATION";
        public const string FLAG_INSTALLED = "FLAG_INSTALLED";
        public const string FLAG_STEALING = "FLAG_STEALING";
        public const string FLAG_STOLEN = "FLAG_STOLEN";

        public const string BATTLE_WIN = "BATTLE_WIN";

        /// <summary>
        /// Day-numbered wins come in three fixed steps, first to third, with matching squad
        /// variants below. N_DAY_WIN is a separate string with no number in it.
        /// </summary>
        public const string FIRST_DAY_WIN = "FIRST_DAY_WIN";
        public const string SECOND_DAY_WIN = "SECOND_DAY_WIN";
        public const string THIRD_DAY_WIN = "THIRD_DAY_WIN";
        
        public const string SQUAD_WIN_DAY_1 = "SQUAD_WIN_DAY_1";
        public const string SQUAD_WIN_DAY_2 = "SQUAD_WIN_DAY_2";
        public const string SQUAD_WIN_DAY_3 = "SQUAD_WIN_DAY_3";

        public const string WIN_STREAK = "WIN_STREAK";
        
        public const string DEFENDER = "DEFENDER";

        /// <summary>
        /// Graded values run from 3RD to 1ST here and from 8TH down to 1ST below. No helper in this
        /// class maps a rank number to its string.
        /// </summary>
        public const string HERO_3RD_GRADE = "HERO_3RD_GRADE";
        public const string HERO_2ND_GRADE = "HERO_2ND_GRADE";
        public const string HERO_1ST_GRADE = "HERO_1ST_GRADE";

        public const string STORMTROOPER = "STORMTROOPER";
        public const string FOR_VALOR_8TH = "FOR_VALOR_8TH";
        public const string FOR_VALOR_7TH = "FOR_VALOR_7TH";
        public const string FOR_VALOR_6TH = "FOR_VALOR_6TH";
        public const string FOR_VALOR_5TH = "FOR_VALOR_5TH";
        public const string FOR_VALOR_4TH = "FOR_VALOR_4TH";
        public const string FOR_VALOR_3RD = "FOR_VALOR_3RD";
        public const string FOR_VALOR_2ND = "FOR_VALOR_2ND";
        public const string FOR_VALOR_1ST = "FOR_VALOR_1ST";

        public const string TROPHY = "TROPHY";
        public const string KillsTrophy = "KILLS_TROPHY";

        public const string TEAMMATE_DAMAGE = "TEAMMATE_DAMAGE";
        public const string TEAMMATE_DESTROYING = "TEAMMATE_DESTROYING";

        public const string OWN_MECH_DAMAGE = "OWN_MECH_DAMAGE";
        
        public const string PREMIUM = "PREMIUM";
        
        public const string PERCENTAGE = "PERCENTAGE";
        
        public const string TOTAL = "TOTAL";
        
        public const string N_DAY_WIN = "N_DAY_WIN";
        
        public const string FESTIVAL_REWARD = "FESTIVAL_REWARD";

        public const string PERMA_GACHA_REWARD = "PERMA_GACHA_REWARD";
        
        /// <summary>
        /// The video ad values differ only by their PREMIUM_ prefix, so exact string matching keeps
        /// the two apart.
        /// </summary>
        public const string VIDEO_AD_REWARD = "VIDEO_AD_REWARD";
        public const string PREMIUM_VIDEO_AD_REWARD = "PREMIUM_VIDEO_AD_REWARD";

        public const string VIDEO_AD_PERCENTAGE = "VIDEO_AD_PERCENTAGE";
        
        public const string FOR_BATTLE = "FOR_BATTLE";
        
        public const string FOR_BATTLE_IN_SQUAD = "FOR_BATTLE_IN_SQUAD";
        
        public const string FOR_POSITION_BY_DAMAGE = "FOR_POSITION_BY_DAMAGE";

        public const string FOR_POSITION_BY_BEACONS = "FOR_POSITION_BY_BEACONS";

        /// <summary>
        /// From here the names switch to PascalCase while the values stay upper snake case, so
        /// search by value, not by name.
        /// </summary>
        public const string ForPositionByKills = "FOR_POSITION_BY_KILLS";
        public const string ForPositionByCaptureScores = "FOR_POSITION_BY_CAPTURE_SCORES";
        public const string ForCaptureScores = "FOR_CAPTURE_SCORES";
        public const string ForResurrectionPointsCompensation = "FOR_RESURRECTION_POINTS_COMPENSATION";
        
        public const string Buff = "BUFF";

    }
}
