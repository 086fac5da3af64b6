/*
 * Per-teammate record combining a score line, a player profile, a festival reward, a player name
 * and a squad number.
 */
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Message.Battle;

namespace Game.Snapshot
{
    public struct TeammateInfo
    {
        public ScoreLineMessage ScoreLine;
        public PlayerProfile    PlayerProfile;
        public CurrencyCount    FestivalReward;
        public string           PlayerName;
        public int              SquadNumber;
    }
}
