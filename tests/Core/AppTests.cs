/*
 * Checks App startup and context lifetime. App.Instance brings up ApplicationContext with a
 * CoroutineRunner that runs deferred work. A ContextHolder begins MenuContext and publishes a
 * BegunContextMessage when its object activates, and ends the context once the object is
 * destroyed. Recorder collects the messages that MailMessenger delivers.
 */
using System.Collections.Generic;
using Game.Core;
using Game.Mail;
using GameUI;
using UnityEngine;
using Xunit;

namespace Tests.Core
{
	/// <summary>
	/// App begins ApplicationContext when first asked for; a ContextHolder begins its context on
	/// Awake and ends it when destroyed.
	/// </summary>
	public class AppTests
	{
		private class Recorder : IMailSubscriber<BegunContextMessage>
		{
			public readonly List<BegunContextMessage> Received = new List<BegunContextMessage>();

			public void MailReceived(BegunContextMessage message)
			{
				Received.Add(message);
			}
		}

		public AppTests()
		{
			GameApp.Running();
		}

		[Fact]
		public void AppBeginsApplicationContextAndItsServices()
		{
			var app = App.Instance;

			Assert.IsType<ApplicationContext>(app.FindContext("ApplicationContext"));
			Assert.Same(ApplicationContext.CoroutineRunner, app.FindController<CoroutineRunner>());
			var ran = false;
			ApplicationContext.CoroutineRunner.ExecuteAtNextFrame(() => ran = true);
			// The action is deferred to a later frame, so two frames are run before the check.
			EngineLoop.RunFrames(2);
			Assert.True(ran);
		}

		[Fact]
		public void ContextHolderBeginsMenuContextOnAwakeAndEndsItOnDestroy()
		{
			var begun = new Recorder();
			MailMessenger.Subscribe(begun);
			var go = new GameObject("MenuContext");
			// The object is kept inactive so ContextName is set before Awake runs, since Awake
			// runs on activation.
			go.SetActive(false);
			go.AddComponent<ContextHolder>().ContextName = "MenuContext";

			go.SetActive(true);

			Assert.IsType<MenuContext>(App.Instance.FindContext("MenuContext"));
			Assert.NotNull(MenuContext.CoreGameUI);
			Assert.Contains(begun.Received, m => m.ContextType == typeof(MenuContext));

			Object.Destroy(go);
			// Object.Destroy takes effect at the end of the frame, so a frame must run before the
			// context is checked as ended.
			EngineLoop.RunFrame();

			Assert.Null(App.Instance.FindContext("MenuContext"));
			Assert.Null(MenuContext.CoreGameUI);
			// Unsubscribing keeps later tests' messages away from this recorder.
			MailMessenger.Unsubscribe(begun);
		}
	}
}
