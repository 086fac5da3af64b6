namespace Game.Common
{
	/// <summary>
	/// An object that hands out one of its parts by the part's interface.
	/// </summary>
	public interface IHas<T>
	{
		T iface { get; }
	}
}
