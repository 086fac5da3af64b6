/*
 * Shard conversion widget states; Empty is first, so it is the default.
 */
namespace MVCS.View.Workshop.Widgets
{
    public enum ConvertShardState
    {
        Empty,
        Selected,
        Producing,
        Completed,
    }
}
