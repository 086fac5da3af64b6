/// <summary>
/// In-game spots that can trigger a video ad, covering quests, upgrades, postcombat rewards and
/// chests, with None meaning no spot.
/// </summary>
public enum VideoAdInGame
{
    None,
    QuestProgress,
    UpgradePopupProgress,
    RecommendationProgress,
    PostcombatDoubleReward,
    PostcombatPopupIncreaseReward,
    GachaOpenChest,
    RegularChestSkip,
    BattleChestIncreaseReward,
    PostcombatBattleChestTabReward,
    WorkshopUpgradeProgress
}
