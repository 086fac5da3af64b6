namespace Game.Common
{
	/// <summary>
	/// A component that shows a float value set from outside.
	/// </summary>
	public interface IFloatValueDependent
	{
		float floatValue { set; }
	}
}
