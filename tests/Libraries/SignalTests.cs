/*
 * Dispatches GachaContainersUpdated with a string payload and checks who hears it. Typed listeners
 * are called in the order they were added, minus any removed. An untyped listener gets the signal
 * itself and its payload as an object array.
 */
using System.Collections.Generic;
using MVCS.Controller;
using strange.extensions.signal.api;
using Xunit;

namespace Tests.Libraries
{
	/// <summary>
	/// A game signal (strange) reaching its listeners.
	/// </summary>
	public class SignalTests
	{
		[Fact]
		public void GachaContainersUpdatedReachesItsListeners()
		{
			var signal = new GachaContainersUpdated();
			var got = new List<string>();
			System.Action<string> first = x => got.Add("first:" + x);
			System.Action<string> second = x => got.Add("second:" + x);
			signal.AddListener(first);
			signal.AddListener(second);

			signal.Dispatch("lucky");
			signal.RemoveListener(first);
			signal.Dispatch("festival");

			// first heard only the dispatch before its removal, while second heard both, each time
			// after first.
			Assert.Equal(new[] { "first:lucky", "second:lucky", "second:festival" }, got);
		}

		[Fact]
		public void CommandListenerGetsSignalAndPayload()
		{
			// The form SignalCommandBinder listens in: any signal, its payload as objects.
			var signal = new GachaContainersUpdated();
			IBaseSignal from = null;
			object[] payload = null;
			signal.AddListener((s, args) =>
			{
				from = s;
				payload = args;
			});

			signal.Dispatch("lucky");

			Assert.Same(signal, from);
			Assert.Equal(new object[] { "lucky" }, payload);
			// GetTypes lists the payload's declared types, here a single string.
			Assert.Equal(new[] { typeof(string) }, from.GetTypes());
		}
	}
}
