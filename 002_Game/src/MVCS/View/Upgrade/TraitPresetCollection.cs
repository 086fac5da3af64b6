/*
 * Asset that holds a display preset for each trait type: icon, name, unit and a float flag.
 */
using System;
using UnityEngine;

namespace MVCS.View.Upgrade {
    [CreateAssetMenu(menuName = "ScriptableObject/UpgradeItemsCollection")]
    public class TraitPresetCollection : ScriptableObject {
        [Serializable]
        public class TraitPreset {
            public string Type;
            public Sprite Icon;
            public string Name;
            public string Unit;
            public bool IsFloat;
        }

        [SerializeField]
        private TraitPreset[] _presets;

        /// <summary>
        /// Returns the first preset whose Type matches, or null when none does.
        /// </summary>
        public TraitPreset Find(string type) {
            return Array.Find(_presets, p => p.Type == type);
        }
    }
}
