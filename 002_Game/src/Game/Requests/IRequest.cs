/*
 * A request that can be started and stopped, exposing its State and checks for whether it is
 * active or closed.
 */
namespace Game.Requests
{
    public interface IRequest
    {
        State State { get; }
        void Start();
        void Stop();

        bool IsActive();
        bool IsClosed();
    }
}
