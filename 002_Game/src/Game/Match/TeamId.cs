/*
 * Two team identifiers, where Team0 is zero and so the default.
 */
namespace Game.Match
{
	public enum TeamId
    {
        Team0,
        Team1,
    }
}
