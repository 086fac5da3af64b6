/*
 * Turns objects into strings and strings back into typed objects.
 */
namespace ZENRIVAN.ResourceSystem.Common
{
    public interface ISerializer
    {
        TObject Deserialize<TObject>(string data);
        string Serialize(object obj);
    }
}
