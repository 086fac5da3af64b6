using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests.Battle
{
	/// <summary>
	/// The benchmark scene, started as example/ starts a scene: it measures each map for its time,
	/// then posts its report to Benchmark.Config.ReportURL, the server stand-in, and leaves for
	/// scene 0.
	/// </summary>
	[Collection("Network")]
	public class BenchmarkTests : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), "benchmark-" + Guid.NewGuid().ToString("N"));
		private readonly Host _host;
		private readonly StringWriter _log = new StringWriter();
		private readonly System.Collections.Generic.List<string> _loaded = new System.Collections.Generic.List<string>();

		public BenchmarkTests()
		{
			EngineLoop.Reset();
			// Scene 0, loaded after the report, starts the app's contexts again as a game start does.
			Tests.Core.GameApp.Running();
			_host = new Host(_folder, 0, _log);
			_host.BenchmarkSecondsPerMap = 1f;
			SceneManager.sceneLoaded += Loaded;
		}

		private void Loaded(Scene scene, LoadSceneMode mode)
		{
			_loaded.Add(scene.name);
		}

		public void Dispose()
		{
			SceneManager.sceneLoaded -= Loaded;
			_host.Dispose();
			PhotonNetwork.Disconnect();
			EngineLoop.Reset();
			SceneManager.ScenePopulator = null;
			BattleMechs.Client.RestApiClient.API_URL = null;
			Directory.Delete(_folder, true);
		}

		[Fact]
		public void TheBenchmarkRunsItsFramesAndPostsItsReport()
		{
			_host.Start(Host.BenchmarkScene);
			for (int i = 0; i < 600 && _host.Server.BenchmarkReports.Count == 0; i++)
				_host.RunFrame();

			var report = Assert.Single(_host.Server.BenchmarkReports);
			Assert.Contains("type=SceneTest&", report);
			var json = report.Substring(report.IndexOf("json=", StringComparison.Ordinal) + 5);
			var steps = Newtonsoft.Json.Linq.JArray.Parse(json);
			Assert.Equal(Host.Maps, steps.Select(step => (string)step["name"]));
			Assert.True((int)steps[0]["frames"] > 0);
			for (int i = 0; i < 100 && !_loaded.Contains(Host.FirstScene); i++)
				_host.RunFrame();
			Assert.Equal(new[] { Host.BenchmarkScene, Host.Maps[0], Host.FirstScene }, _loaded.Take(3));
			// Unity sends OnLevelWasLoaded for a map the test loads, not for the scene the game starts on.
			Assert.True(!_log.ToString().Contains("[Exception]"), _log.ToString());
		}
	}
}
