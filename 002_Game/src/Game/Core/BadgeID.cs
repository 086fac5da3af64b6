/*
 * Badge kinds, where None is 0 and the rest are numbered explicitly from 2, skipping 1.
 */
namespace Game.Core
{
	public enum BadgeID
	{
		None,
		Quest = 2,
		Clan = 3,
		Squad = 4,
		Duel = 5,
	}
}
