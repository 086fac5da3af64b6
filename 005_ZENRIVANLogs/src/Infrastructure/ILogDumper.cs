/*
 * Contract for turning an object of type T into text.
 */
namespace ZENRIVAN.Logs.Infrastructure
{
    public interface ILogDumper<in T>
    {
        string Dump(T @object);
    }
}
