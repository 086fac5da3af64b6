/*
 * Watches a Photon peer on a coroutine and raises OnConnectionDropDetected once when the link
 * looks lost. Each second the loop checks the peer state and asks PeerUtils whether a saved
 * PeerStat shows progress. Too many checks in a row without progress, or no internet reachability,
 * also count as a drop. After a drop the loop ends but its handle stays set, so StopDropDetection
 * must be called before StartDropDetection can run again.
 */
using System;
using System.Collections;
using ExitGames.Client.Photon;
using Game.Core;
using Game.Network;
using UnityEngine;

public class PhotonConnectionDropChecker : IPhotonConnectionDropDetection
    {
        /// <summary>
        /// The empty default delegate lets the event be raised without a null check.
        /// </summary>
        public event Action OnConnectionDropDetected = delegate { };

        private Coroutine _checkPhotonDropRoutine;
        private const int _maxNoChangeRoundtripTries = 6;
        private const float _checkConnectionTimeoutSeconds = 1;
        private PhotonPeer _peer;

        public PhotonConnectionDropChecker(PhotonPeer peer)
        {
            _peer = peer;
        }

        /// <summary>
        /// Start checking Photon connection status every 1 second
        /// In case if some error is occured OnConnectionDropDetected is invoked
        /// </summary>
        public void StartDropDetection()
        {
            // A handle that is already set means a loop is running, so a second start does
            // nothing.
            if (null != _checkPhotonDropRoutine)
            {
                return;
            }
            _checkPhotonDropRoutine = ApplicationContext.CoroutineRunner.Start(CheckConnectionCoroutine());
        }

        /// <summary>
        /// Stop previously started connection drop checker
        /// </summary>
        public void StopDropDetection()
        {
            if (null != _checkPhotonDropRoutine)
            {
                // The runner is checked for null before stopping, and the handle is cleared either
                // way.
                if (null != ApplicationContext.CoroutineRunner)
                    ApplicationContext.CoroutineRunner.Stop(_checkPhotonDropRoutine);
                _checkPhotonDropRoutine = null;
            }
        }

        private IEnumerator CheckConnectionCoroutine()
        {
            int noChangeTries = 0;
            var stat = new PeerStat();
            // This first call only fills in the baseline stat, and its result is ignored.
            PeerUtils.CheckConnectionIsInProgress(_peer, ref stat);
            while (true)
            {
                yield return new WaitForSeconds(_checkConnectionTimeoutSeconds);
                if (_peer.PeerState != PeerStateValue.Connected)
                {
                    OnConnectionDropDetected();
                    yield break;
                }
                if (PeerUtils.CheckConnectionIsInProgress(_peer, ref stat))
                    noChangeTries = 0;
                else
                {
                    noChangeTries++;
                    // With a limit of 6, seven checks in a row without progress, about seven
                    // seconds, raise the drop. With no internet reachability, a single check
                    // without progress is enough.
                    if (noChangeTries > _maxNoChangeRoundtripTries || Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        OnConnectionDropDetected();
                        yield break;
                    }
                }
            }
        }
    }
