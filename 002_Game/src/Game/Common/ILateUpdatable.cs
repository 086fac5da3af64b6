namespace Game.Common
{
	/// <summary>
	/// Called by UpdateQueue once a frame, in LateUpdate, while queued. The links belong to the queue.
	/// </summary>
	public interface ILateUpdatable
	{
		ILateUpdatable next { get; set; }
		ILateUpdatable prev { get; set; }

		void DoLateUpdate();
	}
}
