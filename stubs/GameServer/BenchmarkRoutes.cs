// Stands in for the benchmark's report collector (Benchmark.Config.ReportURL).
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// The benchmark posts its report ("guid=...&amp;type=...&amp;json=[...]", as it is, not XML) with
	/// no session: the server keeps each one.
	/// </summary>
	internal sealed partial class Routes
	{
		public const string BenchmarkReportRoute = "bm/10/collect";

		public readonly List<string> BenchmarkReports = new List<string>();

		private void AddBenchmarkRoutes()
		{
			_openRoutes.Add(BenchmarkReportRoute);
			_handlers[BenchmarkReportRoute] = (p, read) =>
			{
				BenchmarkReports.Add((string)read(typeof(string)));
				return null;
			};
		}
	}
}
