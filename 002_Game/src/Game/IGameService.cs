namespace Game
{
	/// <summary>
	/// A service with an on/off switch.
	/// </summary>
	public interface IGameService
	{
		void Start();

		void Stop();

		bool IsRunning();
	}
}
