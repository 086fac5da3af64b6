using System;
using System.Collections.Generic;

namespace Benchmark
{
    /// <summary>
    /// Result of one benchmark step, serialized into the report.
    /// </summary>
    [Serializable]
    public class TestInfo
    {
        public string name;
        public int frames;
        /// <summary>
        /// Starts high so the first measured frame always lowers it.
        /// </summary>
        public float minFps = 1000;
        public float startTime;
        public float endTime;
        public float smoothness;
        public float averageFps;
        /// <summary>
        /// Массив ключей, информацию о которых можно посмотреть на сервере
        /// Например <see cref="MechShowroomTest.GetUserKeys"/>
        /// </summary>
        public List<string> userKeys;
    }
}
