// Stands in for the maker's ZENRIVAN.Common library (absent): written from the callers in 007.
using System;

namespace ZENRIVAN.Common.Responses
{
    /// <summary>
    /// Outcome of an operation with no result: a success, or the error that ended it.
    /// </summary>
    public class SimpleResponse
    {
        public Exception Error { get; private set; }

        public bool HasErrors
        {
            get { return Error != null; }
        }

        public bool Success
        {
            get { return Error == null; }
        }

        public SimpleResponse()
        {
        }

        public SimpleResponse(Exception error)
        {
            Error = error;
        }
    }
}
