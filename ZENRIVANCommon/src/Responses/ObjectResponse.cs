// Stands in for the maker's ZENRIVAN.Common library (absent): written from the callers in 007.
using System;

namespace ZENRIVAN.Common.Responses
{
    /// <summary>
    /// Outcome of an operation that yields an object; Object stays default on failure.
    /// </summary>
    public class ObjectResponse<T> : SimpleResponse
    {
        public T Object { get; private set; }

        public ObjectResponse(T obj)
        {
            Object = obj;
        }

        public ObjectResponse(Exception error) : base(error)
        {
        }
    }
}
