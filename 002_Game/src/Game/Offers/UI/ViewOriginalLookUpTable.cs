/*
 * Inspector-filled table that maps template strings to objects, searched by GetOriginal with a
 * linear scan over the serialized entries.
 */
using System;
using UnityEngine;

namespace Game.Offers.UI
{
    public class ViewOriginalLookUpTable : MonoBehaviour
    {
        #region -------------- Variables ---------------
        
        [SerializeField] private LookUpVector[] _lookUpTable;

        [Serializable]
        private class LookUpVector
        {
            public string Template;
            public UnityEngine.Object Original;
        }
		
        #endregion

        #region -------------- Public Methods ---------------
        
        /// <summary>
        /// Returns the first entry whose Template equals the argument exactly, so with duplicate
        /// templates the earlier entry wins; returns null when none match.
        /// </summary>
        public UnityEngine.Object GetOriginal(string template)
        {
            for (int i = 0; i < _lookUpTable.Length; i++)
            {
                LookUpVector currentVector = _lookUpTable[i];
                if (currentVector.Template == template)
                {
                    return currentVector.Original;
                }
            }
            return null;
        }
        
        #endregion
    }
}
