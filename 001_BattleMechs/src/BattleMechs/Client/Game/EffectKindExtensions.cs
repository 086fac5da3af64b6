/*
 * Tests whether every bit of EffectKind.Immune is set in a flags value.
 */
namespace BattleMechs.Client.Game
{
	public static class EffectKindExtensions
	{
		public static bool IsImmune(this EffectKind kind)
		{
			return (kind & EffectKind.Immune) == EffectKind.Immune;
		}
	}
}
