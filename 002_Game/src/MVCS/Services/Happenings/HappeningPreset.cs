namespace MVCS.Services.Happenings
{
    /// <summary>
    /// The kinds of happening that the client looks up by preset.
    /// </summary>
    public static class HappeningPreset
    {
        public enum Type
        {
            Permanent,
            Lottery
        }
    }
}
