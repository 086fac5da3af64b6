/*
 * Data-free marker attribute placed on UI test action classes.
 */
using System;

namespace UTests.Actions
{
    public class UiTestActionAttribute : Attribute
    {
        public UiTestActionAttribute()
        {
        }
    }
}
