/// <summary>
/// A clan row shown alone (in the clan popups) rather than in a list.
/// </summary>
public class ClanListElementSingle : ClanListElement
{
	/// <summary>
	/// Shows the clan; source is where it is shown, passed on to the actions started from it.
	/// </summary>
	public void Set(ClanProfileWrapper clan, ClanListElementType type, string source)
	{
		Replicate(new ClanListElementData { ClanData = clan, ElementType = type, Source = source });
	}
}
