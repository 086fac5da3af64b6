/*
 * A tab whose selected and unselected states also swap the button image between two assigned
 * sprites; the disabled look still comes from the base class.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI_2._0.General.TabButtons
{
    public class TabButton : AbstractTabButton
    {
        [Header("Important")]
        [SerializeField] private Sprite _selectedSprite;
        [SerializeField] private Sprite _unSelectedSprite;
        
        protected override void SetSelected()
        {
            SetupButton(_selectedText, _selectedTextColor, _selectedSprite, false);
        }

        protected override void SetUnselected()
        {
            SetupButton(_unselectedText ?? _selectedText, _unSelectedTextColor, _unSelectedSprite, true);
        }
    }
}
