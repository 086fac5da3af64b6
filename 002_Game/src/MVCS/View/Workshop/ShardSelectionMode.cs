namespace MVCS.View.Workshop
{
    //workshop widgets state.
    public enum ShardSelectionMode
    {
        /// <summary>
        /// Workshop is first, so it is the default value, 0.
        /// </summary>
        Workshop,
        Conversion
    }
}
