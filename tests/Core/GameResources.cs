using System;
using System.IO;
using UnityEngine;

namespace Tests.Core
{
	/// <summary>
	/// The host's part for Resources: paths are read from the repo's 002_Game/Resources.
	/// </summary>
	static class GameResources
	{
		public static void Use()
		{
			Resources.Folder = Folder();
		}

		static string Folder()
		{
			var dir = new DirectoryInfo(AppContext.BaseDirectory);
			while (!Directory.Exists(Path.Combine(dir.FullName, "002_Game", "Resources")))
				dir = dir.Parent;
			return Path.Combine(dir.FullName, "002_Game", "Resources");
		}
	}
}
