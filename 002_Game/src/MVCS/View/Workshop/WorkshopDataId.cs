namespace MVCS.View.Workshop
{
    public enum WorkshopDataId
    {
        /// <summary>
        /// First member, so default(WorkshopDataId) is SpeedUpSlot.
        /// </summary>
        SpeedUpSlot,
        SelectForShard,
    }
}
