/*
 * Sets the sibling Image's sprite from a SimpleIconCollection by key, using whatever
 * GetSpriteOrDefault returns for that key. The Image is looked up lazily on the first SetImage.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    [RequireComponent(typeof (Image))]
    public class SimpleIconSwitcher : MonoBehaviour
    {
        [SerializeField] private SimpleIconCollection _collection;
        private string _key;
        private Image _img;

        public void SetImage(string key)
        {
            if (_img == null) _img = GetComponent<Image>();
            _key = key;
            SwitchImage();
        }

        private void SwitchImage()
        {
            if (_img == null) return;
            _img.sprite = _collection.GetSpriteOrDefault(_key);
        }
    }
}
