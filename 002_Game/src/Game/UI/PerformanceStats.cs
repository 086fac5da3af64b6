/*
 * Shows a debug overlay, only in cheats builds, with build, server and time details refreshed
 * every frame and performance figures refreshed on a timer. Awake removes the object in other
 * builds. Start calls Update once so the branch line is filled at once, then loops on a
 * WaitForSeconds, writing frame rate, quality level and memory into _format.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;

using Game.Diagnostics;
using Game.LOD;

namespace Game.UI
{
    public class PerformanceStats : MonoBehaviour
    {
        [SerializeField]
        private string _format;

        [SerializeField]
        private Text _text;

        [SerializeField]
        private Text _branchId;

        [SerializeField]
        private float _updateInterval;

        [SerializeField]
        private bool _isDevelopBuildOnly;

        private string _buildId = "UNDEF";

        void
        Awake()
        {
            if (!BuildInfo.isCheatsBuild)
            {
                Destroy(gameObject);
            }
            else
            {
                _buildId = NativeUtils.GetBuildId();
            }
        }

        void
        Update()
        {
            var networkManager = Network.NetworkManager.instance;
            // -2 marks a missing network manager and ends as undefined, and -1 shows auto. Only an
            // in-range index reads masterServers; the null case never reaches that read because -2
            // fails the first test.
            var currentMasterServerIndex = (networkManager != null) ? networkManager.currentServerIndex : -2;
            var masterServerName = "undefined";
            if (currentMasterServerIndex >= 0 && currentMasterServerIndex < networkManager.masterServers.Length)
                masterServerName = networkManager.masterServers[currentMasterServerIndex];
            else if (currentMasterServerIndex == -1)
                masterServerName = "auto";
            _branchId.text = string.Format("B:{0} S:{1}/{2} M:{3} T:{4}",
                _buildId,
                masterServerName,
                PhotonNetwork.ServerAddress,
                PhotonNetwork.isMasterClient ? "Y" : "N",
                DateTimeConverter.CulturalStyle(ServerTimeUtils.LocalTimeFromServerTime(), "g"));
        }

        IEnumerator
        Start ()
        {
            Update();
            var intervalInstruction = new WaitForSeconds(_updateInterval);
            do
            {
                // The wait comes before each write, so the stats text first changes one
                // _updateInterval after Start, and the loop stops once the component is disabled.
                yield return intervalInstruction;
                // 1/smoothDeltaTime turns a 0.02 s frame into 50, and the memory figures are
                // divided by 1024*1024, so 524288000 gives 500.
                _text.text = string.Format(_format,
                                           1.0f / Time.smoothDeltaTime,
                                           (QualityManager.instance != null) ? (int)QualityManager.instance.qualityLevel : -1,
                                           NativeUtils.GetUsedMemory() / (1024 * 1024),
                                           NativeUtils.GetFreeMemory() / (1024 * 1024)
                    );
            } while (enabled);
        }
    }
}
