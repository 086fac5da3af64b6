/*
 * Abstract Unity PropertyAttribute base shared by the validation expectation attributes.
 */
using UnityEngine;

namespace Game.Validation
{
    public abstract class ExpectationAttribute : PropertyAttribute
    {
        protected ExpectationAttribute() { }
    }
}
