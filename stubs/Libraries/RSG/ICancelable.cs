// Stands in for the cancelable side of the game's RSG promises (RestClient.PromiseResource keeps them as ICancelable).
namespace RSG
{
	public interface ICancelable
	{
		/// <summary>
		/// Stops a pending promise: no handler of it or of the promises chained after it runs.
		/// </summary>
		void Cancel();
	}
}
