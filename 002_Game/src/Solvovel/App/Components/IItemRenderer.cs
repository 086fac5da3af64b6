namespace Solvovel.App.Components
{
	/// <summary>
	/// Shows one data element; a data group calls SetData on each of its items.
	/// </summary>
	public interface IItemRenderer<T>
	{
		void SetData(T data);
	}
}
