/*
 * Benchmarks a list of scenes. Each step loads scenes[step] and holds BaseTest's INIT phase
 * through WaitingInitComplete until the level has loaded. It then instantiates that step's camera
 * path animator driving the main camera. Results are reported per scene name.
 */
using UnityEngine;

namespace Benchmark
{
    public class SceneTest : BaseTest
    {
        [System.Serializable]
        public class StepInfo
        {
            public string scene;
            public CameraPathAnimator camPath;
        }

      
        public StepInfo[] scenes;

        protected override int GetMaxStepsCount()
        {
            return scenes.Length;
        }

        protected override string GetUniqTestName()
        {
            return "SceneTest";
        }

        protected override string GetUniqTestStepName()
        {
            return scenes[Step].scene;
        }

        protected override void InitTestData(int step)
        {           
            // Set before loading so INIT waits for OnLevelWasLoaded.
            WaitingInitComplete = true;
            Application.LoadLevel(scenes[step].scene);
        }
 
        void OnLevelWasLoaded(int id)
        {
            // Step still equals the step just loaded, because _step changes only in END.
            var animator = Object.Instantiate(scenes[Step].camPath) as CameraPathAnimator;
            animator.animationObject = Camera.main.transform;

            WaitingInitComplete = false;
        }

        protected override void SendResultToAppmetr()
        {
            JsonWrapper tJson = ToJsonWrapper();
            foreach (var test in tJson.steps)
            {
                AnalyticsUtils.TrackBenchmarkSceneTestStepData(test.name, test.averageFps, test.smoothness);
            }
        }
    }
}
