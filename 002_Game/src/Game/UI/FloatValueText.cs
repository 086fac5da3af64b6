/*
 * Shows each float assigned through IFloatValueDependent as formatted text on a TextMesh, found
 * among its children if none is set.
 */
using UnityEngine;
using Game.Common;

namespace Game.UI
{
    public class FloatValueText : MonoBehaviour, IFloatValueDependent
    {
        [SerializeField]
        private string _format;
        [SerializeField]
        private TextMesh _textMesh;

        public float floatValue
        {
            set
            {
                // The format string receives the value as argument 0, so a pattern such as
                // "{0:0.0}" would turn 3.14 into "3.1".
                _textMesh.text = string.Format(_format, value);
            }
        }

        protected virtual void Awake()
        {
            // This search happens only in Awake, so a TextMesh added later is not picked up.
            if (_textMesh == null)
                _textMesh = GetComponentInChildren<TextMesh>();
        }

        protected virtual void OnDestroy()
        {
            _format = null;
            _textMesh = null;
        }
    }
}
