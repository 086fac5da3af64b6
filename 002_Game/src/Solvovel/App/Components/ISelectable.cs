namespace Solvovel.App.Components
{
	/// <summary>
	/// An item a SelectGroup marks as selected or not.
	/// </summary>
	public interface ISelectable
	{
		void SetSelection(bool isSelected);
	}
}
