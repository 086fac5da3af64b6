/*
 * Four priority levels, declared from Low to Critical with values 0 to 3.
 */
namespace ZENRIVAN.ResourceSystem.Infrastructure
{
    public enum RequestPriority
    {
        Low,
        Medium,
        High,
        Critical
    }
}
