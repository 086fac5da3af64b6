// Stands in for RSG's PromiseState (C-Sharp-Promise), with the Cancelled state of the game's cancelable promises.
namespace RSG
{
	public enum PromiseState
	{
		Pending,
		Rejected,
		Resolved,
		/// <summary>
		/// Stopped by Cancel: it will neither resolve nor reject.
		/// </summary>
		Cancelled
	}
}
