namespace MVCS.View.Workshop
{
    public enum WorkshopDataId
    {
        /// <summary>
        /// Sole member, so default(WorkshopDataId) is SpeedUpSlot.
        /// </summary>
        SpeedUpSlot,
    }
}
