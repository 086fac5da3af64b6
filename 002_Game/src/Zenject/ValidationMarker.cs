/*
 * Records the type given at construction, which then can't change because its setter is private.
 */
using ModestTree;

namespace Zenject
{
    public class ValidationMarker
    {
        public ValidationMarker(System.Type markedType)
        {
            MarkedType = markedType;
        }

        public System.Type MarkedType
        {
            get;
            private set;
        }
    }
}
