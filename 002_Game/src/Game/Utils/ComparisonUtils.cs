/*
 * Compares two ints or two floats by a chosen rule; for floats, the equality and or-equal rules
 * use Mathf.Approximately, so values a tiny step apart count as equal.
 */
using System;

using UnityEngine;

namespace Game.Utils
{
    public static class ComparisonUtils
    {
        /// <summary>
        /// The relation the first operand must bear to the second.
        /// </summary>
        public enum ComparisonRule
        {
            Less,
            LessOrEqual,
            Greater,
            GreaterOrEqual,
            Equal,
            NotEqual
        }

        public static bool Compare(int a, int b, ComparisonRule comparisonRule)
        {
            switch (comparisonRule)
            {
                case ComparisonRule.Less: return (a < b);
                case ComparisonRule.LessOrEqual: return (a <= b);
                case ComparisonRule.Greater: return (a > b);
                case ComparisonRule.GreaterOrEqual: return (a >= b);
                case ComparisonRule.Equal: return (a == b);
                case ComparisonRule.NotEqual: return (a != b);

                // An enum value outside the six named ones, such as a cast integer, throws rather
                // than returning false.
                default: throw new ArgumentOutOfRangeException("comparisonRule", comparisonRule, null);
            }
        }

        public static bool Compare(float a, float b, ComparisonRule comparisonRule)
        {
            switch (comparisonRule)
            {
                case ComparisonRule.Less: return (a < b);
                // Or-equal is the strict test plus Approximately, so an a just above b by a
                // rounding step still passes LessOrEqual.
                case ComparisonRule.LessOrEqual: return ((a < b) || Mathf.Approximately(a, b));
                case ComparisonRule.Greater: return (a > b);
                case ComparisonRule.GreaterOrEqual: return ((a > b) || Mathf.Approximately(a, b));
                case ComparisonRule.Equal: return Mathf.Approximately(a, b);
                case ComparisonRule.NotEqual: return !Mathf.Approximately(a, b);

                default: throw new ArgumentOutOfRangeException("comparisonRule", comparisonRule, null);
            }
        }
    }
}
