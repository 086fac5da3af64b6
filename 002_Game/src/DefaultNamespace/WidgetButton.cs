/*
 * Holds an icon widget and a button assigned in the inspector, and exposes both read-only.
 */
using Solvovel.App.Components.Widgets;
using UnityEngine;
using UnityEngine.UI;

namespace DefaultNamespace
{
    public class WidgetButton : MonoBehaviour
    {
        [SerializeField]
        private IconWidget _widget;
        
        [SerializeField]
        private Button _button;

        public IconWidget Widget => _widget;
        public Button Button => _button;
    }
}
