/*
 * Runs a multi-step frame-rate benchmark as a singleton that survives level loads. Each frame,
 * Update moves a state machine through NOT_INIT, INIT, RUN and END, and reloads the current level
 * between steps. Subclasses supply the step count, the step names and keys, and per-step setup
 * through InitTestData. They can hold INIT open through WaitingInitComplete. Measurements flow
 * into a DataCollector: BeginTest when RUN starts, Update on every RUN frame, and EndTest when
 * timePerTest elapses. After the last step the results are posted and level 0 is loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using JsonFx.Json;

namespace Benchmark
{

    /// <summary>
    /// Update advances through these in order; COMPLITE falls to the switch's default branch, so
    /// the machine stops there.
    /// </summary>
    public enum TestState
    {
        NOT_INIT = 0,
        INIT,
        RUN,
        END,
        COMPLITE
    }

    /// <summary>
    /// Report payload built by ToJsonWrapper; steps holds one entry per finished step.
    /// </summary>
    [Serializable]
    internal class JsonWrapper
    {
      
        public string id; // id exectuon
        public string type; // type of benchmark scene.
        public long time; /*scince 01.01.2016*/
        public string os;
        public string deviceModel;
        public List<TestInfo> steps;
    }
    public abstract class BaseTest : MonoBehaviour
    {
		
        public GameObject defaultMatchPrefab;
		public float timePerTest;
		
        /// <summary>
        /// Holds every finished step; because the driver persists across reloads, results from all
        /// steps pile up here.
        /// </summary>
        private DataCollector _dataCollector = new DataCollector();
        private TestState _state = TestState.NOT_INIT;

        /// <summary>
        /// Setting State also stamps _startStateTime, which RUN uses to measure its duration;
        /// Update's switch reads _state directly.
        /// </summary>
        private TestState State
        {
            get { return _state; }
            set
            {
                _state = value;
                _startStateTime = Time.time;
            }
        }
        /// <summary>
        /// INIT decrements this on each frame where WaitingInitComplete is false, and measurement
        /// begins once it drops below zero.
        /// </summary>
        private int _skipFrames = 5;
        /// <summary>
        /// Index of the current step: passed to InitTestData, incremented only in END.
        /// </summary>
        private int _step = 0;
        private float _startStateTime;
        /// <summary>
        /// Asset unload started in NOT_INIT and polled there until isDone.
        /// </summary>
        private AsyncOperation _unloadResources;
        private string _testId;

        protected int Step
        {
            get { return _step; }
        }

        /// <summary>
        /// Subclasses set this in InitTestData to keep INIT waiting until asynchronous setup
        /// finishes.
        /// </summary>
        protected bool WaitingInitComplete { get; set; }
        public string ToJson()
        {
            return JsonWriter.Serialize(ToJsonWrapper());
        }

        /// <summary>
        /// GetMaxStepsCount ends the loop once _step reaches it; GetUniqTestStepName and
        /// GetUserKeys are read when RUN starts, after InitTestData has run for that step.
        /// </summary>
        protected abstract int         GetMaxStepsCount();
        protected abstract string      GetUniqTestName();
        protected abstract string      GetUniqTestStepName();
        protected abstract void        InitTestData(int step);
        /// <summary>
        /// Null means steps carry no user keys.
        /// </summary>
        protected virtual  List<string> GetUserKeys()
        {
            return null;
        }

        /// <summary>
        /// time is whole seconds from a fixed local epoch to now, truncated by the long cast; steps
        /// is the collector's own list, not a copy.
        /// </summary>
        internal  JsonWrapper ToJsonWrapper()
        {
            return new JsonWrapper()
            {
              id = this._testId,
              type = this.GetUniqTestName(),
              os = SystemInfo.operatingSystem,
              deviceModel = SystemInfo.deviceModel,
              time = (long)(DateTime.Now - new DateTime(2016, 1, 1)).TotalSeconds,
              steps = this._dataCollector.Data
            };            
        }

        /// <summary>
        /// The one live driver; later copies destroy themselves in Start.
        /// </summary>
        private static BaseTest _instance = null;

        void Start()
        {
            WaitingInitComplete = false;
            
            if(defaultMatchPrefab != null)
            Instantiate(defaultMatchPrefab);

            // Uncapped frame rate and no vsync, so the measured FPS is not limited by the display
            // refresh.
            Application.targetFrameRate = -1;
            QualitySettings.vSyncCount = 0;
            _testId = Guid.NewGuid().ToString();

            Config.EnableBenchmark = true;

            // Reloading the level creates a fresh copy of this component; the copy destroys
            // itself, so step and data state stay with the original.
            if (_instance != null)
            {
                Destroy(this.gameObject);
                return;
            }
            else
            {
                _instance = this;

                DontDestroyOnLoad(this.gameObject);

                State = TestState.NOT_INIT;
            }
        }

        void Update()
        {		
		// Runs before the state machine on every frame, including after COMPLITE.
		OnUpdate ();

            switch (_state)
            {
                case TestState.NOT_INIT:
                    // The first frame starts the unload; later frames poll it, and once it is
                    // done, a GC runs and the step is set up.
                    if (_unloadResources == null)
                    {
                        _unloadResources = Resources.UnloadUnusedAssets();
                    }
                    else if (_unloadResources.isDone)
                    {
                        GC.Collect();
                        InitTestData(_step);
                        State = TestState.INIT;
                    }
                    break;
                case TestState.INIT:

                    if (!WaitingInitComplete)
                    {
                        _skipFrames--;
                        if (_skipFrames < 0)
                        {
                            _dataCollector.BeginTest(GetUniqTestStepName(),GetUserKeys());
                            State = TestState.RUN;
                        }
                    }
                    
                    break;
                case TestState.RUN:
                    // Counts frames for timePerTest seconds from entering RUN; for example, 10
                    // gives about ten seconds of samples.
                    if (Time.time - _startStateTime < timePerTest)
                    {
                        _dataCollector.Update();
                    }else
                    {
                        _dataCollector.EndTest();
                        State = TestState.END;
                    }
                    break;
                case TestState.END:
                    // NOT_INIT is set before the reload so the persistent driver restarts the
                    // cycle for the next step; after the last step the report is sent and the
                    // machine parks in COMPLITE.
                    ++_step;
                    State = TestState.NOT_INIT;
                    if (_step < GetMaxStepsCount())
                    {
                        Application.LoadLevel(Application.loadedLevel);
                    }
                    else
                    {
						SendReport();
                        State = TestState.COMPLITE;
                    }
                    break;
                default:
                    break;
            }
        }


        void OnGUI()
        {
            // Frames counted in the active step, or 0 between steps.
            GUI.Label(new Rect(0f, 0f, 100f, 100f), _dataCollector.Frame.ToString());
        }
		
        protected virtual  void OnUpdate()
        {
            
        }
		
		protected virtual  void SendResultToAppmetr()
        {
            
        }
		
        private void SendReport()
        {
            StartCoroutine(SendToWWWAndExit());
        }


        /// <summary>
        /// Builds an ampersand-joined key=value body from the snapshot, with json holding the
        /// serialized steps, and posts it as UTF-8 bytes. When the request finishes, it calls the
        /// subclass analytics hook, logs the response text and exits.
        /// </summary>
        private IEnumerator SendToWWWAndExit()
        {   
            JsonWrapper wrapper = ToJsonWrapper();

            string requestData = string.Empty;
            requestData += "guid="+wrapper.id +"&";
            requestData += "type=" + wrapper.type + "&";
            requestData += "os="+ wrapper.os + "&";
            requestData += "device=" + wrapper.deviceModel + "&";
            requestData += "time=" + wrapper.time.ToString() + "&";
            requestData += "json=" + JsonWriter.Serialize(wrapper.steps) + string.Empty;


            
            WWW www = new WWW(Config.ReportURL,System.Text.Encoding.UTF8.GetBytes(requestData));
            yield return www;

            SendResultToAppmetr();

            Debug.Log("SEND REPORT:"+www.text);
            ExitTest();
        }

        /// <summary>
        /// Destroys the persistent driver and clears _instance so a later benchmark can start
        /// fresh, then loads level 0.
        /// </summary>
        private static void ExitTest()
        {
            
            if (_instance != null)
            {
                Destroy(_instance.gameObject);
            }
            _instance = null;
            Application.LoadLevel(0);
        }
    }
}
