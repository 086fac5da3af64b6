namespace Game.Core
{
	/// <summary>
	/// A debug overlay of the battle scene that GameplayDebugUiManager shows and hides.
	/// </summary>
	public interface IGameplayDebugView
	{
		void Show();

		void Hide();
	}
}
