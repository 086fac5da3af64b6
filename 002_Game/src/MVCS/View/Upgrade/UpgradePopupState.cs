namespace MVCS.View.Upgrade {
    /// <summary>
    /// The upgrade popup's state. A new popup is Initialization until its mediator resolves the
    /// state from the item: the popup's Create gives it Ready, so the two are one value.
    /// </summary>
    public enum UpgradePopupState {
        Initialization,
        Ready = Initialization,
        Undefined,
        InProgress,
        LevelUp,
        MaxedOut,
        LevelRestricted,
        EnhanceRequired
    }
}
