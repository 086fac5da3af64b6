/*
 * Copies Unity's frame count and real time since startup into static properties on every Update.
 */
using PS.Common.Unity;
using UnityEngine;

public class UnityTimeSingletoneBehaviour : SingletonBehavior<UnityTimeSingletoneBehaviour>
{
	public static int FrameCount { get; private set; }
	public static float RealTimeSinceStartup { get; private set; }

	private void Update()
	{
		FrameCount = Time.frameCount;
		RealTimeSinceStartup = Time.realtimeSinceStartup;
	}
}
