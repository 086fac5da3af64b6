/// <summary>
/// The interface sounds UISoundsController plays.
/// </summary>
public enum UISounds
{
	None,
	Click,
	Cancel,
	Close,
	PromoPopupShow,
	Upgrade,
	UpgradeSkip,
	UpgradeSkipResult,
	UpgradeSkipSound,
	BuyResearchGold,
	WarehouseModulesSwitch,
}
