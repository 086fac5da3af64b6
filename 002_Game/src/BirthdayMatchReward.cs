/// <summary>
/// Copies the squad and clan battle gold rewards from server custom params once, when constructed.
/// </summary>
public class BirthdayMatchReward {

    public int SquadReward;
    public int ClanReward;

    public BirthdayMatchReward() {
        SquadReward = Player.serverCustomParamsData.battleInSquadHard;
        ClanReward = Player.serverCustomParamsData.battleInClanHard;
    }
}
