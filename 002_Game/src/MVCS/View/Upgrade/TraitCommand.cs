namespace MVCS.View.Upgrade {
    /// <summary>
    /// How a trait widget shows its new data: drawn at once (Init), tweened from the shown fill
    /// (Set), upgrading (Progress), levelled up (Advance), or full (ForceMax).
    /// </summary>
    public enum TraitCommand {
        Init,
        Set,
        Progress,
        Advance,
        ForceMax
    }
}
