namespace Game.Common
{
	/// <summary>
	/// Called by UpdateQueue once a frame, in FixedUpdate, while queued. The links belong to the queue.
	/// </summary>
	public interface IFixedUpdatable
	{
		IFixedUpdatable next { get; set; }
		IFixedUpdatable prev { get; set; }

		void DoFixedUpdate();
	}
}
