namespace Game.Core
{
	/// <summary>
	/// A holder bound to no request: the code that answers checks it before delivering.
	/// </summary>
	public class SimpleHolder : Holder
	{
	}
}
