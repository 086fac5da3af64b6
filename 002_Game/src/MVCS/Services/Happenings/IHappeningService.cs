namespace MVCS.Services.Happenings
{
    /// <summary>
    /// The menu's happenings, found by preset or by the entry point that opens them.
    /// </summary>
    public interface IHappeningService
    {
        /// <summary>
        /// The happening of the preset, running or not; null when there is none of that kind.
        /// </summary>
        T GetHappeningByPreset<T>(HappeningPreset.Type preset) where T : class, IHappening;

        /// <summary>
        /// The happening of the preset only while it runs; null otherwise.
        /// </summary>
        T GetActiveHappeningByPreset<T>(HappeningPreset.Type preset) where T : class, IHappening;

        IHappening GetByEntryPoint(string entryPoint);
    }
}
