/*
 * Validation attribute carrying float Min and Max bounds, with error severity by default.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

namespace Game.Validation
{
    public class ExpectFloatRangeAttribute : ExpectationWithSeverityAttribute
    {
        public ExpectFloatRangeAttribute(float min, float max)
        {
            Min = min;
            Max = max;
        }

        /// <summary>
        /// One value sets both bounds to it.
        /// </summary>
        public ExpectFloatRangeAttribute(float approximately) : this(approximately, approximately) { }
        /// <summary>
        /// Without arguments, the range spans negative to positive infinity.
        /// </summary>
        public ExpectFloatRangeAttribute() : this(float.NegativeInfinity, float.PositiveInfinity) { }

        public float Min { get; set; }
        public float Max { get; set; }
    }
}
