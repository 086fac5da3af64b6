/*
 * Asset describing a tab strip: the default tab prefab, one entry per tab, and whether text keys
 * are localized. Each entry gives the tab's index, a text key per state, a badge, an optional
 * prefab override, and a tutorial id with arrow directions stored as a flags mask.
 */
using System;
using UnityEngine;

using Game.Core;
using Game.Utils;

namespace UI_2._0.General.TabButtons
{
    [CreateAssetMenu(fileName = "TabWidgetSettings", menuName = "ScriptableObject/TabWidgetSettings")]
    public class TabWidgetSettings : ScriptableObject
    {
        public MonoBehaviour TabPrefab;
        public TabSettings[] Tabs;
        public bool LocalizeStrings = true;

        [Serializable]
        public class TabSettings
        {
            public int Index;
            public string SelectedTextKey;
            public string UnselectedTextKey;
            public string DisabledTextKey;
            public BadgeID Badge;
            /// <summary>
            /// When set, this prefab is used instead of TabPrefab for this tab alone.
            /// </summary>
            public MonoBehaviour OverridePrefab;

            [Header("Tutorial")] public string TutorialId;

            [BitMask(typeof(ArrowDirection))]
            public ArrowDirection Direction;
        }

        [Flags]
        public enum ArrowDirection
        {
            None = 0,
            Left = 1,
            Right = 2,
            Up = 3,
            Down = 4,
        }
    }
}
