/*
 * Validation message levels Info, Warning and Error, with underlying values 0, 1 and 2.
 */
namespace Game.Validation
{
    public enum Severity
    {
        Info,
        Warning,
        Error
    }
}
