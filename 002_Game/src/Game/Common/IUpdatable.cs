namespace Game.Common
{
	/// <summary>
	/// Called by UpdateQueue once a frame, in Update, while queued. The links belong to the queue.
	/// </summary>
	public interface IUpdatable
	{
		IUpdatable next { get; set; }
		IUpdatable prev { get; set; }

		void DoUpdate();
	}
}
