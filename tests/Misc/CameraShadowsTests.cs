/*
 * Records ShadowsParamsUpdated mail while a camera with CameraShadows runs. The test points the
 * camera at a sun's ShadowCollector, runs one frame so Start runs, and then deactivates the
 * camera. Mail is queued, so ForceDeliverMessages is called after each step before anything is
 * counted.
 */
using System.Collections.Generic;
using Game.LOD;
using Game.Mail;
using Game.Shadows;
using UnityEngine;
using Xunit;

namespace Tests.Misc
{
	/// <summary>
	/// A camera with CameraShadows views its default collector's light from Start on, and stops
	/// viewing when disabled; each change is told through ShadowsParamsUpdated.
	/// </summary>
	public class CameraShadowsTests
	{
		private class Recorder : IMailSubscriber<ShadowsParamsUpdated>
		{
			public readonly List<ShadowsParamsUpdated> Messages = new List<ShadowsParamsUpdated>();

			public void MailReceived(ShadowsParamsUpdated message)
			{
				Messages.Add(message);
			}
		}

		public CameraShadowsTests()
		{
			Tests.Core.GameApp.Running();
		}

		[Fact]
		public void CameraViewsTheCollectorsLightUntilDisabled()
		{
			var recorder = new Recorder();
			MailMessenger.Subscribe<ShadowsParamsUpdated>(recorder);
			var sun = new GameObject("Sun");
			var light = sun.AddComponent<Light>();
			var camera = new GameObject("Camera").AddComponent<Camera>();
			var shadows = camera.gameObject.AddComponent<CameraShadows>();
			shadows.defaultShadowCollector = sun.AddComponent<ShadowCollector>();

			EngineLoop.RunFrame();
			MailMessenger.ForceDeliverMessages();
			// After the first frame two messages are expected: one naming the camera, and one
			// naming the collector's light with LightUpdated.
			var started = recorder.Messages.Count;
			camera.gameObject.SetActive(false);
			MailMessenger.ForceDeliverMessages();
			// The messenger is static, so the recorder is unsubscribed before asserting and later
			// tests don't feed it.
			MailMessenger.Unsubscribe<ShadowsParamsUpdated>(recorder);

			Assert.Equal(2, started);
			Assert.Same(camera, recorder.Messages[0].cam);
			Assert.Same(light, recorder.Messages[1].light);
			Assert.Equal(ShadowsParamsUpdated.ParamUpdated.LightUpdated, recorder.Messages[1].param);
			// The third message, sent on deactivation, carries a null cam.
			Assert.Null(recorder.Messages[2].cam);
			Assert.Equal(3, recorder.Messages.Count);
		}
	}
}
