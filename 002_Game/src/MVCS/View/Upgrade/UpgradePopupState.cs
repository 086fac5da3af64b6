namespace MVCS.View.Upgrade {
    /// <summary>
    /// The upgrade popup's state. A new popup is Initialization until its mediator resolves the
    /// state from the item.
    /// </summary>
    public enum UpgradePopupState {
        Initialization,
        Undefined,
        Ready,
        InProgress,
        LevelUp,
        MaxedOut,
        LevelRestricted,
        EnhanceRequired
    }
}
