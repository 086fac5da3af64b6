/*
 * Turns a whole-second count from the base counter into clock text, caching the last result so the
 * string is rebuilt only when the count changes.
 */
using UnityEngine;
using System;

namespace Game.UI
{
    public class CountdownTimerView : DecrementingCounterView
    {
        [SerializeField]
        private string _format = "{1:00}:{2:00}";

        private string _string;
        private Int32 _count = -1;

        protected override string Stringify(Int32 count)
        {
            // The -1 start value forces a format on the first call; 125 gives hours 0, minutes 2,
            // seconds 5, so the default format prints "02:05".
            if (count != _count)
            {
                var timespan = TimeSpan.FromSeconds(count);
                _string = String.Format(_format, timespan.Hours, timespan.Minutes, timespan.Seconds, timespan.Milliseconds);
                _count = count;
            }
            return _string;
        }
    }
}
