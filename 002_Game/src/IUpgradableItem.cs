/// <summary>
/// Describes an item's upgrade state: its identity, level, rank and display level, the minimum
/// player level and league score limits, upgrade timings, and costs for normal, fast and skip
/// upgrades, given both as SC and HC int amounts and as Price values, plus clones at the previous
/// and next level.
/// </summary>
public interface IUpgradableItem
{
    string Id { get; }

    string TypeId { get; }
    
	int Level { get; }

    int Rank { get; }

    string Name { get; }
	
	int DisplayLevel { get; }

	int MinPlayerLevel { get; }

	bool IsUpgradable { get; }

	bool NextUpgradeRank { get; }

	float UpgradeTime { get; }
    
    float UpgradeTimeWithoutRush { get; }

    float UpgradeRestTimeSec { get; }

    int UpgradeSCCost { get; }

    int UpgradeHCCost { get; }

    int FastUpgradeHCCost { get; }

    int GetUpgradeSkipHCCost();

    bool IsNew { get; }

	int LeagueScoreLimit { get; }

	Price Cost { get; }

    Price GetUpgradeCost();

    Price GetUpgradeSkipCost();

    Price GetUpgradeFastCost();

	BattleMechs.Client.Message.UpgradeType GetUpgradeType();

	IUpgradableItem ClonePrevLevel();
	IUpgradableItem CloneNextLevel();
}
