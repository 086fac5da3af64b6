/*
 * Three status bar options; Ignore, being zero, is the default value.
 */
namespace ChartboostSDK
{
	public enum CBStatusBarBehavior
	{
		Ignore,
		RespectButtons,
		Respect,
	}
}
