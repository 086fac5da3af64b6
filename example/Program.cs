using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// dotnet run --project example [data folder] [--port N] [--scene Benchmark]: starts the game (or the scene named) and reads the player's
	/// touches from standard input, one a line: a UI test step ("ButtonClick testPathKey=Hangar.Battle"),
	/// "gui &lt;caption&gt;" (an immediate-mode GUI button, as the cheats panel's), "wait &lt;seconds&gt;", "axis &lt;name&gt; &lt;value&gt;" (a stick held: "axis Vertical 1"), "key &lt;KeyCode&gt;" (a key pressed: "key Escape", the back key), "screen" or "quit". The end of input quits. The game server stand-in's
	/// port may also come from GAME_SERVER_PORT; without one it takes a free port.
	/// </summary>
	public static class Program
	{
		public const int DefaultPort = 0;
		public const string PortVariable = "GAME_SERVER_PORT";

		public static int Main(string[] args)
		{
			string dataFolder = null;
			string scene = Host.FirstScene;
			var portSetting = Environment.GetEnvironmentVariable(PortVariable);
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--port" && i + 1 < args.Length)
					portSetting = args[++i];
				else if (args[i] == "--scene" && i + 1 < args.Length)
					scene = args[++i];
				else
					dataFolder = args[i];
			}
			int port = DefaultPort;
			if (!string.IsNullOrEmpty(portSetting) && !int.TryParse(portSetting, out port))
			{
				Console.Error.WriteLine("not a port: " + portSetting);
				return 2;
			}
			bool ownFolder = dataFolder == null;
			if (ownFolder)
				dataFolder = Path.Combine(Path.GetTempPath(), "game-example-" + Guid.NewGuid().ToString("N"));

			// The game runs frames while no line waits, as Unity runs whether touched or not.
			var lines = new BlockingCollection<string>();
			var reader = new Thread(() =>
			{
				string read;
				while ((read = Console.ReadLine()) != null)
					lines.Add(read);
				lines.CompleteAdding();
			});
			reader.IsBackground = true;
			reader.Start();

			using (var host = new Host(dataFolder, port, Console.Error))
			{
				host.Start(scene);
				while (!Application.IsQuitting && !lines.IsCompleted)
				{
					string line;
					if (!lines.TryTake(out line))
					{
						host.RunFrame();
						continue;
					}
					line = line.Trim();
					var word = line.Split(' ')[0];
					float seconds, value;
					KeyCode key;
					if (line == "quit")
						break;
					if (line.Length == 0)
						continue;
					if (line == "screen")
						Console.Write(host.Screen());
					else if (word == "gui")
						Console.WriteLine(host.GuiClick(line.Substring(3).Trim()));
					else if (word == "wait" && float.TryParse(line.Substring(4), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
						host.Wait(seconds);
					else if (word == "axis" && line.Split(' ').Length == 3 && float.TryParse(line.Split(' ')[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
						host.SetAxis(line.Split(' ')[1], value);
					else if (word == "key" && Enum.TryParse(line.Substring(3).Trim(), out key))
						host.Key(key);
					else
						Console.WriteLine(host.RunStep(line));
				}
				// OnApplicationQuit, PlayerPrefs saved; then, as Unity does on quitting, every object
				// is destroyed (the app's own ends its context and its services): the scene's first, as
				// a scene change takes them, while the application's coroutine runner is still there.
				Application.Quit();
				foreach (var go in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
					UnityEngine.Object.DestroyImmediate(go);
				EngineLoop.Reset();
			}
			if (ownFolder)
				Directory.Delete(dataFolder, true);
			return 0;
		}
	}
}
