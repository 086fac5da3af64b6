/*
 * Declares a controller that accumulates damage-over-time values and exposes the current total and
 * a maximum. It reports each accumulation through an event carrying the value, degree and point.
 */
using UnityEngine;

namespace Game.Damage
{
    public delegate void OnDOTValueAccumulated(float value, float accumulationDegree, ref Vector3 point);

    public interface IDOTController
    {
        float maxAccumulatedValue { get; }

        float accumulatedValue { get; }

        float AccumulateValue(float value, ref Vector3 point);

        /// <summary>
        /// This overload also hands back the accumulated total through an out parameter.
        /// </summary>
        float AccumulateValue(float value, ref Vector3 point, out float accumulatedValue);

        event OnDOTValueAccumulated DOTValueAccumulatedEvent;
    }
}
