namespace GameUI
{
	/// <summary>
	/// The hangar's recommendations panel ("UI/ScreenParts/Recomendations"): shown, hidden,
	/// activated and deactivated with the hangar screen, as its base part does.
	/// </summary>
	public class RecommendationUIScreenPart : BaseUIScreenPart
	{
	}
}
