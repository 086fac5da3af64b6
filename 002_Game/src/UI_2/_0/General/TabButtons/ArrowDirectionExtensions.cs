namespace UI_2._0.General.TabButtons
{
    /// <summary>
    /// Reads a tab's arrow directions as the flag mask they are.
    /// </summary>
    public static class ArrowDirectionExtensions
    {
        /// <summary>
        /// True when the mask holds the direction.
        /// </summary>
        public static bool Has(this TabWidgetSettings.ArrowDirection mask, TabWidgetSettings.ArrowDirection direction)
        {
            return (mask & direction) == direction;
        }
    }
}
