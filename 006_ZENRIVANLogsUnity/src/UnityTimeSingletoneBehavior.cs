/*
 * Copies Unity's frame count and real time since startup into static properties on each Update.
 * Log formatters can read these without calling Unity's Time API, but the values lag by up to one
 * frame.
 */
using ZENRIVAN.Common.Unity;
using UnityEngine;

namespace ZENRIVAN.Logs.Unity
{
    public class UnityTimeSingletoneBehavior : SingletonBehavior<UnityTimeSingletoneBehavior>
    {
        public static int FrameCount { get; private set; }
        public static float RealTimeSinceStartup { get; private set; }
        
        void Update()
        {
            FrameCount = Time.frameCount;
            RealTimeSinceStartup = Time.realtimeSinceStartup;
        }
    }
}
