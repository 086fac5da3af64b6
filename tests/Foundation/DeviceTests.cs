/*
 * Checks how the input mode manager picks its control type from the reported device and whether it
 * joins the update queue. On a desktop it is queued from Begin until End and reports keyboard and
 * mouse. On the listed device model it reports touch and is never queued.
 */
using Game.Common;
using Game.Core;
using UnityEngine;
using Xunit;

namespace Tests.Foundation
{
	/// <summary>
	/// The input mode manager (ControlManager) starting from what the device reports
	/// (PlatformManagement) and running on the update queue.
	/// </summary>
	public class DeviceTests
	{
		[Fact]
		public void ControlManagerRunsOnTheQueueFromBeginToEnd()
		{
			EngineLoop.Reset();
			Application.isMobilePlatform = false;
			var manager = new ControlManager();

			manager.Begin();
			var queuedAfterBegin = UpdateQueue.IsUpdating(manager);
			var control = ControlManager.CurrentControl;
			EngineLoop.RunFrames(2);
			manager.End();

			Assert.True(queuedAfterBegin);
			Assert.False(UpdateQueue.IsUpdating(manager));
			Assert.Equal(ControlManager.ControlType.KeyboardMouse, control);
			// Returns the shared mobile flag to true for the tests that follow.
			Application.isMobilePlatform = true;
		}

		[Fact]
		public void OnAPixelbookControlManagerStaysOffTheQueue()
		{
			EngineLoop.Reset();
			var deviceName = SystemInfo.deviceModel;
			SystemInfo.deviceModel = "Google Pixelbook";
			try
			{
				var manager = new ControlManager();
				manager.Begin();

				Assert.False(UpdateQueue.IsUpdating(manager));
				Assert.Equal(ControlManager.ControlType.Touch, ControlManager.CurrentControl);
				manager.End();
			}
			finally
			{
				// Restores the real device model even when an assertion fails, since every test
				// shares it.
				SystemInfo.deviceModel = deviceName;
			}
		}
	}
}
