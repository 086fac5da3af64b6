using System;

using UnityEngine;

namespace Game.Utils
{
    public static class СomparisonUtils
    {
        public enum СomparisonRule
        {
            Less,
            LessOrEqual,
            Greater,
            GreaterOrEqual,
            Equal,
            NotEqual
        }

        public static bool Compare(int a, int b, СomparisonRule comparisonRule)
        {
            switch (comparisonRule)
            {
                case СomparisonRule.Less: return (a < b);
                case СomparisonRule.LessOrEqual: return (a <= b);
                case СomparisonRule.Greater: return (a > b);
                case СomparisonRule.GreaterOrEqual: return (a >= b);
                case СomparisonRule.Equal: return (a == b);
                case СomparisonRule.NotEqual: return (a != b);

                // Only reached by enum values cast from integers outside the six defined rules.
                default: throw new ArgumentOutOfRangeException("comparisonRule", comparisonRule, null);
            }
        }

        public static bool Compare(float a, float b, СomparisonRule comparisonRule)
        {
            switch (comparisonRule)
            {
                // No tolerance here, so a slightly smaller value can satisfy both Less and Equal.
                case СomparisonRule.Less: return (a < b);
                // Strict less is checked first so values within Approximately's tolerance also
                // count, keeping this consistent with Equal.
                case СomparisonRule.LessOrEqual: return ((a < b) || Mathf.Approximately(a, b));
                case СomparisonRule.Greater: return (a > b);
                case СomparisonRule.GreaterOrEqual: return ((a > b) || Mathf.Approximately(a, b));
                case СomparisonRule.Equal: return Mathf.Approximately(a, b);
                // NaN is never approximately equal to anything, so NotEqual is true whenever
                // either input is NaN.
                case СomparisonRule.NotEqual: return !Mathf.Approximately(a, b);

                default: throw new ArgumentOutOfRangeException("comparisonRule", comparisonRule, null);
            }
        }
    }
}
