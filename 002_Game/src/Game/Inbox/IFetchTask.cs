/*
 * A fetch that can be launched and cancelled and exposes its resulting Diff, plus success and
 * failure status values.
 */
namespace Game.Inbox
{
    public interface IFetchTask
    {
        Diff Diff { get; }
        void Launch();
        void Cancel();
    }

    public enum FetchStatus
    {
        Success,
        Failure,
    }

}
