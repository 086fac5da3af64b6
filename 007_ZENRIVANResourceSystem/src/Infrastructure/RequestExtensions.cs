/*
 * Wraps a resource, an exception, or nothing in the matching response object and passes it to an
 * OnResponse callback, so request classes can report any outcome with one call.
 */
using System;
using ZENRIVAN.Common.Responses;

namespace ZENRIVAN.ResourceSystem.Infrastructure
{
	public static class RequestExtensions
	{
		public static void Call<TResourceType>(this OnResponse<TResourceType> response, TResourceType resource)
		{
			response(new ObjectResponse<TResourceType>(resource));
		}

		public static void Call<TResourceType>(this OnResponse<TResourceType> response, Exception exception)
		{
			response(new ObjectResponse<TResourceType>(exception));
		}

		public static void Call(this OnResponse response)
		{
			response(new SimpleResponse());
		}

		public static void Call(this OnResponse response, Exception exception)
		{
			response(new SimpleResponse(exception));
		}
	}
}
