namespace MVCS.Services.Happenings.Containers
{
    /// <summary>
    /// Ids under which the lottery screens bind their container to the context.
    /// </summary>
    public static class LuckyHappeningKeys
    {
        /// <summary>
        /// The id of the container last picked in the lottery list (a string).
        /// </summary>
        public const string SelectedGachaContainer = "LuckyHappening.SelectedGachaContainer";

        /// <summary>
        /// The container the lottery screen opens (its GachaContainerSettings).
        /// </summary>
        public const string LuckyContainer = "LuckyHappening.LuckyContainer";
    }
}
