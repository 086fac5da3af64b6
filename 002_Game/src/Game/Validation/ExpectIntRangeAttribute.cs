/*
 * Validation attribute carrying integer Min and Max bounds; one argument sets both to it, and none
 * spans int.MinValue to int.MaxValue.
 */
using UnityEngine;

namespace Game.Validation
{
    public class ExpectIntRangeAttribute : ExpectationWithSeverityAttribute
    {
        public ExpectIntRangeAttribute(int min, int max)
        {
            Min = min;
            Max = max;
        }

        public ExpectIntRangeAttribute(int exact) : this(exact, exact) { }
        public ExpectIntRangeAttribute() : this(int.MinValue, int.MaxValue) { }

        public int Min { get; set; }
        public int Max { get; set; }
    }
}
