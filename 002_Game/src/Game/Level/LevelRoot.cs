/*
 * Merges scene roots that share a non-empty id into whichever instance registered first, through a
 * static map of id to root. A later instance with the same id hands all its children to the
 * registered root during Awake and then destroys itself. OnDestroy drops the map entry only when
 * the registered root itself goes away.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Game.Level
{
    /// <summary>
    /// If root of scene or level with symmetric hierarhy has several instances each instace have own root. It's needs to keep all network objects with same root object from diffrend instances.
    /// </summary>
    [AddComponentMenu("Game/Level/Root Level")]
    public class LevelRoot : MonoBehaviour
    {
        #region SERIALIZABLE
        [SerializeField]
        private string _id;

        [SerializeField]
        private bool _keepWorldTransformation;
        #endregion

        #region PRIVATE
        /// <summary>
        /// Shared by every instance; created lazily by the first root with an id and never cleared.
        /// </summary>
        private static Dictionary<string, LevelRoot> _levelRoots;
        #endregion

        #region MONO
        private void Awake()
        {
            if (!String.IsNullOrEmpty(_id))
            {
                if (_levelRoots == null)
                {
                    _levelRoots = new Dictionary<string, LevelRoot>();
                }
                else
                {
                    LevelRoot levelRoot;
                    if (_levelRoots.TryGetValue(_id, out levelRoot))
                    {
                        Transform newParent = levelRoot.transform;
                        Transform thisRoot = this.transform;

                        // Reparenting removes child 0 from this transform, so the count falls each
                        // pass until empty.
                        while (0 < thisRoot.childCount)
                        {
                            thisRoot.GetChild(0).SetParent(newParent, _keepWorldTransformation);
                        }

                        // Return so the duplicate is never added; Add would throw on an existing
                        // key.
                        Destroy(gameObject);
                        return;
                    }
                }
            
                _levelRoots.Add(_id, this);
            }
        }
        private void OnDestroy()
        {
            LevelRoot levelRoot;
            // Reference check keeps a destroyed duplicate from removing the original root's entry.
            if (_levelRoots != null && _levelRoots.TryGetValue(_id, out levelRoot) && object.ReferenceEquals(levelRoot, this))
            {
                _levelRoots.Remove(_id);
            }
        }
        #endregion
    }
}
