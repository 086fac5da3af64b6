/*
 * Pairs an untyped data object with a display name; Extract casts the data to the requested class
 * and returns null when the type does not match.
 */
namespace MVCS.View.RenderMech
{
    public class RenderMechData
    {
        public object Data;
        public string Name;

        public RenderMechData(object data, string name)
        {
            Data = data;
            Name = name;
        }

        public T Extract<T>() where T : class
        {
            return Data as T;
        }
    }
}
