/*
 * Asset that maps each store to a popup prefab path, so the scratch cards popup can be loaded per
 * platform.
 */
using BattleMechs.Client;
using BattleMechs.Client.Message;
using UnityEngine;

namespace MVCS.View.ScratchCards.ScratchCardsPopup {
    public class ScratchCardsPathSelector : ScriptableObject {
        [SerializeField]
        private StorePopupPathPair[] _storePopupPathPairs;

        [System.Serializable]
        private class StorePopupPathPair {
            public Store Store;
            public string PopupPath;
        }

        /// <summary>
        /// Returns the path of the first non-null pair whose Store equals AbstractResource.Store,
        /// or null when no pair matches.
        /// </summary>
        public string GetPopupPathForCurrentPlatform() {
            foreach (var storePopupPathPair in _storePopupPathPairs) {
                if (storePopupPathPair == null) {
                    continue;
                }

                if (storePopupPathPair.Store == AbstractResource.Store) {
                    return storePopupPathPair.PopupPath;
                }
            }

            return null;
        }
    }
}
