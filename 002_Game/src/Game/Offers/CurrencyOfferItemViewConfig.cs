/*
 * Maps a currency type and an amount to an icon and an image for offer views. GetImageAndIcon
 * takes the first table entry whose CurrencyType matches exactly, uses its icon, then scans that
 * entry's thresholds in array order and returns the image of the first one whose Value is at least
 * the amount. If no threshold fits, the entry's default image is returned.
 */
using System;
using UnityEngine;

namespace Game.Offers
{
    public class CurrencyOfferItemViewConfig : MonoBehaviour
    {
        /// <summary>
        /// Entries are matched by exact, case-sensitive string equality, and the first match in
        /// array order wins.
        /// </summary>
        [SerializeField] private LookUpVector[] _lookUpTable;

        public void GetImageAndIcon(string currencyType, long value, out Sprite currencyIcon, out Sprite currencyImage)
        {
            LookUpVector lookUpVector = LookUp(currencyType);
            currencyIcon = lookUpVector.CurrencyIcon;
            currencyImage = GetCurrencyImage(lookUpVector.CurrencyImages, value, lookUpVector.DefaultCurrencyImage);
        }

        private LookUpVector LookUp(string currencyType)
        {
            for (int i = 0; i < _lookUpTable.Length; ++i)
            {
                LookUpVector vector = _lookUpTable[i];
                if (vector.CurrencyType == currencyType)
                {
                    return vector;
                }
            }
            return null;
        }

        private Sprite GetCurrencyImage(ValueToCurrencyImage[] currencyImages, long value, Sprite defaultCurrencyImage)
        {
            for (int i = 0; i < currencyImages.Length; ++i)
            {
                ValueToCurrencyImage vector = currencyImages[i];
                // Equality counts as a match. With thresholds 10 and 100 in that order, 10 gets
                // the first image, 50 the second, and 500 falls through to the default.
                if (value <= vector.Value)
                {
                    return vector.CurrencyImage;
                }
            }
            return defaultCurrencyImage;
        }

        [Serializable]
        class ValueToCurrencyImage
        {
            public long Value;
            public Sprite CurrencyImage;
        }

        [Serializable]
        class LookUpVector
        {
            public string CurrencyType;
            public Sprite CurrencyIcon;
            public Sprite DefaultCurrencyImage;
            public ValueToCurrencyImage[] CurrencyImages;
        }
    }
}
