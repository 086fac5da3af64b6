namespace Game
{
	/// <summary>
	/// Asset that holds a value of an enum; a subclass names the enum.
	/// </summary>
	public abstract class PersistentEnumVariable<T> : PersistentVariable<T> where T : struct
	{
	}
}
