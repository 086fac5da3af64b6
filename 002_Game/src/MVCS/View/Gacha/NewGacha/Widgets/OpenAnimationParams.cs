/*
 * Holds the open animation's speed multiplier, set in the inspector between 0.1 and 1.5, default
 * 0.8.
 */
using UnityEngine;

namespace MVCS.View.Gacha.NewGacha.Widgets
{
    public sealed class OpenAnimationParams : MonoBehaviour
    {
        [SerializeField, Range(0.1f, 1.5f)]
        private float _speedCoefficient = 0.8f;

        public float SpeedCoeffic
        {
            get => _speedCoefficient;
            private set => _speedCoefficient = value;
        }
    }
}
