/*
 * Status effect with a kind, a duration and an IsMine flag.
 */
using BattleMechs.Client.Game;

namespace Game.Match
{
    public interface IStatusEffect
    {
        EffectKind Kind { get; }

        float Duration { get; }

        bool IsMine { get; }
    }
}
