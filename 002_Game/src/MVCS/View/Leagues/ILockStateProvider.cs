/*
 * Maps one DivisionInfo to the lock state of its reward icon.
 */
using BattleMechs.Client.Api.V1.Leagues;

namespace MVCS.View.Leagues
{
    public interface ILockStateProvider
    {
        IconRewardLockState DefineLockState(DivisionInfo divisionInfo);
    }
}
