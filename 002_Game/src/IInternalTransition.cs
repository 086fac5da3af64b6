/// <summary>
/// A jump from a button (inbox, news, hangar) to a place in the game, open from a player level.
/// </summary>
public interface IInternalTransition
{
	bool IsAvailable { get; }

	int RequiredLevel { get; }

	void OnClick();
}
