/*
 * Holds a serialized multiplier and addition pair and passes both to the inherited ModColor when
 * Fade is called.
 */
using UnityEngine;

namespace Game.UI
{
    public class FadedColorEffect : Game.Common.ColorModificator
    
    {
        [SerializeField]
        private Vector4 _fadeColorMultiplier;
        [SerializeField]
        private Vector4 _fadeColorAddition;

        public void Fade()
        {
            ModColor(_fadeColorMultiplier, _fadeColorAddition);
        }
    }
}
