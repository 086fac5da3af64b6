/*
 * Drives a retried channel request through the update queue, with each try answered by a delegate
 * the test sets. With no try limit it fails and is retried every frame until stopped. Limited to
 * three tries, it reports one failure after its last try and closes. A try left unanswered is
 * dropped at its timeout, so only the next try's answer reaches the success callback.
 */
using System;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Communication;
using BattleMechs.Client.Message;
using Game.Core;
using UnityEngine;
using Xunit;

namespace Tests.Foundation
{
	/// <summary>
	/// A clan channel request (ChannelRequest, a retried request) whose tries are answered as the
	/// test scripts them; its retries and timeouts run on the update queue.
	/// </summary>
	public class RequestTests
	{
		/// <summary>
		/// Tries is raised before Answer runs, so Answer sees the current try's number, counting
		/// from 1; Answer must be set before Start.
		/// </summary>
		private sealed class ScriptedChannelRequest : ChannelRequest<string, ScriptedChannelRequest>
		{
			public Func<Action<string>, ErrorCallback, Holder> Answer;
			public int Tries;

			public ScriptedChannelRequest(OnSuccess onSuccess, OnFailure onFailure, int maxTryCount, float[] timeouts)
				: base(null, onSuccess, onFailure, maxTryCount, timeouts)
			{
			}

			protected override Holder DoRequest(Action<string> onSuccess, ErrorCallback onFailure)
			{
				Tries++;
				return Answer(onSuccess, onFailure);
			}
		}

		private static Holder Fail(Action<string> onSuccess, ErrorCallback onFailure)
		{
			// Fails the try at once with status 500, so the retry logic runs without waiting for a
			// timeout.
			onFailure(500, ResponseError.UNKNOWN, null);
			return new SimpleHolder();
		}

		[Fact]
		public void FailingRequestIsTriedEachFrameUntilStopped()
		{
			EngineLoop.Reset();
			var request = new ScriptedChannelRequest(null, null, -1, null) { Answer = Fail };

			request.Start();
			EngineLoop.RunFrames(3);
			var triesWhileRunning = request.Tries;
			request.Stop();
			EngineLoop.RunFrames(3);

			// One try at Start and one in each of the three frames gives 4, and no try follows
			// Stop.
			Assert.Equal(4, triesWhileRunning);
			Assert.Equal(4, request.Tries);
			Assert.True(request.IsClosed());
		}

		[Fact]
		public void LastFailureReportsOnceAndStopsTrying()
		{
			EngineLoop.Reset();
			var failures = 0;
			var request = new ScriptedChannelRequest(null, sender => failures++, 3, null) { Answer = Fail };

			request.Start();
			EngineLoop.RunFrames(5);

			Assert.Equal(3, request.Tries);
			Assert.Equal(1, failures);
			Assert.True(request.IsClosed());
		}

		[Fact]
		public void TryWithoutAnswerIsDroppedAtItsTimeoutAndItsLateAnswerIgnored()
		{
			EngineLoop.Reset();
			var answers = new System.Collections.Generic.List<string>();
			Action<string> firstTryAnswer = null;
			Holder firstTryHolder = null;
			var request = new ScriptedChannelRequest(sender => answers.Add(sender.Response), null, -1, new[] { 0.1f, 5f });
			request.Answer = (onSuccess, onFailure) =>
			{
				if (request.Tries == 1)
				{
					firstTryAnswer = onSuccess;
					return firstTryHolder = new SimpleHolder();
				}
				onSuccess("second");
				return new SimpleHolder();
			};

			request.Start();
			EngineLoop.RunFrames(10);
			firstTryAnswer("first");

			Assert.True(firstTryHolder.IsReleased);
			Assert.Equal(2, request.Tries);
			Assert.Equal(new[] { "second" }, answers);
		}
	}
}
