/*
 * Declares one call that receives a method identifier, an API name and untyped arguments.
 */
namespace Helpshift
{
	public interface IWorkerMethodDispacther
	{
		void resolveAndCallApi(
			string methodIdentifier, string api, object[] args);
	}
}
