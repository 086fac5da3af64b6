namespace Solvovel.App.Components.Links
{
	/// <summary>
	/// A view part that can be shown and hidden.
	/// </summary>
	public interface IChangeVisible
	{
		void SetVisible(bool isVisible);
	}
}
