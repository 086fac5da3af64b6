/// <summary>
/// Four corner positions numbered 0 to 3, plus UNDEFINED at -1.
/// </summary>
public enum FireButton
{
	 UNDEFINED = -1,
	 BOTTOM_LEFT,
	 BOTTOM_RIGHT,
	 TOP_LEFT,
	 TOP_RIGHT
}
