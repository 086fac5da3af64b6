/*
 * Policy that starts a timer by index and reports an actor's cooldown.
 */
using Game.Actor;

namespace Game.Match
{
    public interface ICooldownPolicy
    {
        void StartTimer(int index);

        float GetCooldown(IActor mechActor);
    }
}
