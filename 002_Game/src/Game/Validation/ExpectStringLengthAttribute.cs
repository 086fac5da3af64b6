/*
 * Validation attribute holding string length bounds, from 0 to int.MaxValue by default.
 */
using UnityEngine;

namespace Game.Validation
{
    public class ExpectStringLengthAttribute : ExpectationWithSeverityAttribute
    {
        public ExpectStringLengthAttribute(int min, int max)
        {
            // Bounds are normalized so Min is at least 0 and Max at least Min: (-3, -5) gives Min
            // 0, Max 0.
            Min = Mathf.Max(min, 0);
            Max = Mathf.Max(Min, max);
        }

        public ExpectStringLengthAttribute(int exact) : this(exact, exact) { }
        public ExpectStringLengthAttribute() : this(0, int.MaxValue) { }

        public int Min { get; set; }
        public int Max { get; set; }
    }
}
