/*
 * Holds the most recent match info, which callers can set and clear.
 */
using Game.Logger;

namespace Game.Core
{
    public interface IMatchStorageService
    {
        IMatchInfo LastMatchInfo { get; }

        void SetLastMatchInfo(IMatchInfo matchInfo);

        void Clear();
    }
}
