/*
 * A scenario starts with a change callback in Begin and stops with End.
 */
using System;

namespace UI.Battle.BattleCurrency
{
    public interface IMatchCurrencyStateManagerScenario<T>
    {
        void Begin(Action<T> onChange);
        void End();
    }
}
