/*
 * Global benchmark switches: a flag BaseTest sets, and the report endpoint.
 */
namespace Benchmark
{
    public class Config
    {
        public static bool EnableBenchmark = false;

        public static string ReportURL = "http://services.example/bm/10/collect/";
    }

}
