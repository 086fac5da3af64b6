/*
 * Switches a button between two looks based on a skin count. A positive count shows the counter
 * with that number and the paint sprite. Zero or a negative count hides the counter and uses the
 * view sprite.
 */
using Game.Validation;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.MechEquip
{
    public sealed class MechEquipSkinButton : MonoBehaviour
    {
        [SerializeField, ExpectNotNull] private GameObject _counter;
        [SerializeField, ExpectNotNull] private Text _counterText;
        [SerializeField, ExpectNotNull] private Button _button;
        [SerializeField, ExpectNotNull] private Image _buttonImage;
        [SerializeField, ExpectNotNull] private Sprite _paintImage;
        [SerializeField, ExpectNotNull] private Sprite _viewImage;

        public void SetSkinCount(int skinCount)
        {
            if (skinCount <= 0)
            {
                _counter.SetActive(false);
                _buttonImage.sprite = _viewImage;
                return;
            }

            _counter.SetActive(true);
            // Only written for positive counts; when the counter is hidden its text keeps the
            // previous value.
            _counterText.text = skinCount.ToString();

            _buttonImage.sprite = _paintImage;
        }

        public Button GetButton()
        {
            return _button;
        }
    }
}
