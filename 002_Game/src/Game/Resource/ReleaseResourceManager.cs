/*
 * Schedules one delayed call to Resources.UnloadUnusedAssets through a singleton MonoBehaviour
 * that is created on first use. ResourceReleased builds the instance if needed. Awake runs inside
 * AddComponent and sets _instance, so the instance is ready at once. It then starts a coroutine
 * that checks every few seconds until the quality-configured gameplay unload period has passed,
 * waits for end of frame, and unloads if the ANR test quality properties allow it.
 * ResourceReleaseRequest cancels any pending countdown and unloads immediately under the same
 * flag. The static _releasingResources flag reports whether an unload is in progress.
 */
using Game.Core;
using Game.LOD;
using System.Collections;
using UnityEngine;

namespace Game.Resource
{
    public class ReleaseResourceManager : MonoBehaviour
    {
        private bool _releaseResourcesCoroutineRunning;
        private Coroutine _coroutineKey;
        [SerializeField] private int _minMemUsageForRelease = 210 * 1024 * 1024;
        [SerializeField] private float _checkForReleaseInterval = 4f;

        private static bool _releasingResources;
        private YieldInstruction _checkForReleaseIntervalInstruction;
        private YieldInstruction _waitEndOfFrameInstruction;
        private float _nextReleaseTime;

        private static ReleaseResourceManager _instance;
        
        public static void ResourceReleased()
        {
            if (_instance == null)
            {
                GameObject releaseResourceManager = new GameObject("ReleaseResourceManager");
                releaseResourceManager.AddComponent<ReleaseResourceManager>();
            }
            else
            {
                // A second call during a countdown returns here, so the deadline is not pushed
                // back.
                if (_instance._releaseResourcesCoroutineRunning) return;
            }

            _instance._coroutineKey =
                ApplicationContext.CoroutineRunner.Start(_instance.ReleaseResourcesCoroutine());
        }

        public static void ResourceReleaseRequest()
        {
            if (_instance != null)
            {
                if(_instance._releaseResourcesCoroutineRunning)
                {
                    // Stopping the coroutine skips its own reset lines, so both flags are cleared
                    // here.
                    ApplicationContext.CoroutineRunner.Stop(_instance._coroutineKey);
                    _releasingResources = false;
                    _instance._releaseResourcesCoroutineRunning = false;
                }
            }

            ANRTestQualityProperties anrTestQualityProperties = ApplicationContext.QualityService.GetQualityProperties<ANRTestQualityProperties>();
            if (anrTestQualityProperties.UnloadAssetsEnabled)
            {
                Resources.UnloadUnusedAssets();
            }
        }

        public static bool IsReleasingResourcesRunning()
        {
            return _releasingResources;
        }
        
        private IEnumerator ReleaseResourcesCoroutine()
        {
            _releaseResourcesCoroutineRunning = true;

            CommonQualityProperties commonQualityProperties = ApplicationContext.QualityService.GetQualityProperties<LOD.CommonQualityProperties>();

            // The deadline is set once per run. Example: at Time.time 100 with a period of 30 and
            // 4-second checks, the checks at 104 through 128 fall short, and the unload starts at
            // the check at 132.
            _nextReleaseTime = Time.time + commonQualityProperties.UnloadPeriodImGameplay;
            
            while (true)
            {
                // The same WaitForSeconds is reused each pass. Its interval was read in Awake, so
                // changes to _checkForReleaseInterval after Awake have no effect.
                yield return _checkForReleaseIntervalInstruction;
                if (Time.time < _nextReleaseTime)
                {
                    continue;
                }
          
                yield return _waitEndOfFrameInstruction;

                // Stays true from here until the unload operation finishes or is cancelled.
                _releasingResources = true;
                ANRTestQualityProperties anrTestQualityProperties =
                    ApplicationContext.QualityService.GetQualityProperties<ANRTestQualityProperties>();
                if (anrTestQualityProperties.UnloadAssetsEnabled)
                {
                    yield return Resources.UnloadUnusedAssets();
                }
                
                _releasingResources = false;
                _releaseResourcesCoroutineRunning = false;
                break;
            }
        }

        private void Awake()
        {
            if (_instance != null)
            {
                // A later instance destroys itself and keeps the first one as the singleton.
                Destroy(gameObject);
                return;
            }
            _checkForReleaseIntervalInstruction = new WaitForSeconds(_checkForReleaseInterval);
            _waitEndOfFrameInstruction = new WaitForEndOfFrame();
            
            _instance = this;
            _releaseResourcesCoroutineRunning = false;
        }

        private void OnDestroy()
        {
            // Only the registered instance clears the static reference, so destroying a duplicate
            // leaves the live singleton in place.
            if (ReferenceEquals(_instance, this))
            {
                _instance = null;
            }
            _checkForReleaseIntervalInstruction = null;
            _waitEndOfFrameInstruction = null;
        }
    }
}
