namespace UTests.Utils
{
	/// <summary>
	/// The kind of UI control that a test path key names.
	/// </summary>
	public enum UiControllType
	{
		Button,
		InputField
	}
}
