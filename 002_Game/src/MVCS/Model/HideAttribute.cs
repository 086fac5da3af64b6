using System;

namespace MVCS.Model
{
    /// <summary>
    /// Marks an enum member that is kept out of the lists offered to the player.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideAttribute : Attribute
    {
    }
}
