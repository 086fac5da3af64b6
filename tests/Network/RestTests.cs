/*
 * Drives the lab resource's GetLab call against a LoopbackServer and checks how each kind of
 * answer reaches the success or error callback. The constructor resets the engine loop, installs a
 * fresh task manager and a Client object, and points the API URL at the server. RunUntilAnswered
 * pumps frames until a callback sets _answered. The callbacks write into shared fields that the
 * tests assert afterward.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Game.Core;
using ICSharpCode.SharpZipLib.GZip;
using UnityEngine;
using Xunit;

namespace Tests.Network
{
	/// <summary>
	/// REST calls through the game's resources (LabResource on AbstractResource): the request goes
	/// to API_URL over HTTP, the task manager (pumped by the Client) reads the answer.
	/// </summary>
	[Collection("Network")]
	public class RestTests : IDisposable
	{
		/// <summary>
		/// XML with soft 5 and level 3, which the success tests read back as LaboratoryMessage
		/// fields.
		/// </summary>
		private const string Lab = "<laboratoryMessage><soft>5</soft><level>3</level></laboratoryMessage>";

		private readonly LoopbackServer _server = new LoopbackServer();
		private LaboratoryMessage _answer;
		private bool _answered;
		private int _status;
		private ResponseError _code;
		private ErrorMessage _error;

		public RestTests()
		{
			EngineLoop.Reset();
			ApplicationContext.Manager = new Tasks.Manager();
			new GameObject("Client").AddComponent<Client>();
			RestApiClient.API_URL = _server.Url;
		}

		public void Dispose()
		{
			_server.Dispose();
		}

		/// <summary>
		/// Both callbacks set _answered, so RunUntilAnswered stops on either; the returned holder
		/// is what the release test lets go.
		/// </summary>
		private Holder GetLab()
		{
			return RestApiClient.LabResource.GetLab(answer =>
			{
				_answered = true;
				_answer = answer;
			}, (status, code, error) =>
			{
				_answered = true;
				_status = status;
				_code = code;
				_error = error;
			});
		}

		/// <summary>
		/// Pumps frames until a callback fires or the time runs out; on timeout it returns silently
		/// and the asserts that follow report the failure. The sleep gives the server thread time
		/// between frames.
		/// </summary>
		private void RunUntilAnswered(int milliseconds = 5000)
		{
			var watch = Stopwatch.StartNew();
			while (!_answered && watch.ElapsedMilliseconds < milliseconds)
			{
				EngineLoop.RunFrame();
				Thread.Sleep(2);
			}
		}

		[Fact]
		public void XmlAnswerReachesTheCallback()
		{
			_server.Text = Lab;

			GetLab();
			RunUntilAnswered();

			Assert.Equal(5, _answer.soft);
			Assert.Equal(3, _answer.level);
			// The stored string is method, path and body joined by spaces: a POST to lab/get under
			// the /api base with an XML body.
			Assert.StartsWith("POST /api/lab/get <?xml", _server.Requests[0]);
			Assert.Contains("<anyType />", _server.Requests[0]);
		}

		[Fact]
		public void ErrorBodyComesAsErrorCallbackWithItsCode()
		{
			_server.Text = "<errorMessage><code>NOT_ENOUGH_MONEY</code><error>short</error></errorMessage>";

			GetLab();
			RunUntilAnswered();

			Assert.Null(_answer);
			// An error message inside a 200 answer still goes to the error callback, with the HTTP
			// status and the parsed code.
			Assert.Equal(200, _status);
			Assert.Equal(ResponseError.NOT_ENOUGH_MONEY, _code);
			Assert.Equal("short", _error.error);
		}

		[Fact]
		public void FailedStatusComesAsErrorCallbackWithTheStatus()
		{
			_server.Status = 503;

			GetLab();
			RunUntilAnswered();

			Assert.True(_answered);
			Assert.Null(_answer);
			Assert.Equal(503, _status);
			// The body is empty here, so the code is UNKNOWN and only the status tells what
			// failed.
			Assert.Equal(ResponseError.UNKNOWN, _code);
		}

		[Fact]
		public void ZippedAnswerIsRead()
		{
			var zipped = new MemoryStream();
			using (var gzip = new GZipOutputStream(zipped))
			{
				var bytes = Encoding.UTF8.GetBytes(Lab);
				gzip.Write(bytes, 0, bytes.Length);
			}
			_server.Body = zipped.ToArray();
			// With X-ZIPPED set to YES, the gzip body must be unpacked before it is parsed.
			_server.Headers["X-ZIPPED"] = "YES";

			GetLab();
			RunUntilAnswered();

			Assert.Equal(5, _answer.soft);
		}

		[Fact]
		public void NoDataAnswerGivesNull()
		{
			_server.Text = Lab;
			_server.Headers["X-DATA"] = "NO";

			GetLab();
			RunUntilAnswered();

			Assert.True(_answered);
			Assert.Null(_answer);
			// With X-DATA set to NO, the success callback gets null even though a body was sent;
			// status staying 0 shows the error callback did not run.
			Assert.Equal(0, _status);
		}

		[Fact]
		public void ReleasedHolderDeliversNothing()
		{
			_server.Text = Lab;

			var holder = GetLab();
			Holder.SafeRelease(ref holder);
			// Waits only one second, since no callback should come; the request still reached the
			// server exactly once.
			RunUntilAnswered(1000);

			Assert.Single(_server.Requests);
			Assert.False(_answered);
		}
	}
}
