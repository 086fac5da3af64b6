/*
 * Checks that the frame clock behaviour keeps a single instance across a scene load. It also
 * checks that its frame count matches the engine's after the frames have run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests.Foundation
{
	/// <summary>
	/// The frame clock behaviour (UnityTimeSingletoneBehaviour), a PS singleton behaviour.
	/// </summary>
	public class SingletonTests
	{
		[Fact]
		public void TheClockExistsOnceAndReadsEachFrameAcrossSceneLoads()
		{
			EngineLoop.Reset();
			var clock = UnityTimeSingletoneBehaviour.Instance;

			EngineLoop.RunFrames(2);
			SceneManager.LoadScene("Next");
			EngineLoop.RunFrames(2);

			Assert.Same(clock, UnityTimeSingletoneBehaviour.Instance);
			Assert.Single(Object.FindObjectsOfType<UnityTimeSingletoneBehaviour>());
			Assert.Equal(Time.frameCount, UnityTimeSingletoneBehaviour.FrameCount);
		}
	}
}
