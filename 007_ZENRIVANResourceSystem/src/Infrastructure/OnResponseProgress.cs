/*
 * Callback types: untyped and typed completion, and progress as a float that ResourceLoader treats
 * as 0 to 1.
 */
using ZENRIVAN.Common.Responses;

namespace ZENRIVAN.ResourceSystem.Infrastructure
{
    public delegate void OnResponse(SimpleResponse response);

    public delegate void OnResponse<TResourceType>(ObjectResponse<TResourceType> response);

    public delegate void OnProgress(float progress);
}
