/*
 * Measures one step at a time. BeginTest opens a TestInfo; Update counts frames and tracks the
 * lowest per-frame FPS; EndTest derives averages and appends the step to Data.
 */
using JsonFx.Json;
using System.Collections.Generic;
using UnityEngine;

namespace Benchmark
{
    public class DataCollector
    {
        public bool IsActive
        {
            get
            {
                return _activeTest != null;
            }
        }

        public int Frame
        {
            get { return IsActive ? _activeTest.frames : 0; }
        }

        public List<TestInfo> Data
        {
            get { return _collectedTests; }
        }

        private TestInfo _activeTest;
        private List<TestInfo> _collectedTests = new List<TestInfo>();

        public void BeginTest(string name, List<string> userKeys=null)
        {
            _activeTest = new TestInfo();
            _activeTest.name = name;
            _activeTest.userKeys = userKeys;
            _activeTest.startTime = Time.time;
        }

        /// <summary>
        /// Requires a step opened by BeginTest.
        /// </summary>
        public void EndTest()
        {
            _activeTest.endTime = Time.time;
            // For example, 600 frames over 10 s gives averageFps 60; with minFps 30, smoothness is
            // 0.5, and 1 would mean no dips.
            _activeTest.averageFps = _activeTest.frames / (_activeTest.endTime - _activeTest.startTime);
            _activeTest.smoothness = _activeTest.minFps / _activeTest.averageFps;
            
            _collectedTests.Add(_activeTest);
            _activeTest = null;
        }

        /// <summary>
        /// MUST be called on EVERY update! 
        /// </summary>
        public void Update()
        {
            if (_activeTest != null)
            {
                _activeTest.frames++;
                // 1/deltaTime is this frame's FPS; minFps starts at 1000, so any frame slower than
                // that lowers it.
                if (1.0f / Time.deltaTime < _activeTest.minFps)
                {
                    _activeTest.minFps = 1.0f / Time.deltaTime;
                }
            }
        }

        public string ToJson()
        {
            return JsonWriter.Serialize(_collectedTests);
        }
    }
}
