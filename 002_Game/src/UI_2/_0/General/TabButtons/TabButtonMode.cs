/*
 * A tab with an extra selected-state object. Every SetupButton call hides it, and SetSelected
 * shows it again after the base setup, so it is visible only while the tab is selected.
 */
using UnityEngine;

namespace UI_2._0.General.TabButtons
{
    public class TabButtonMode : AbstractTabButton
    {
        [SerializeField] private GameObject _selectedState;

        protected override void SetupButton(string text, Color color, Sprite sprite, bool interactable)
        {
            _selectedState.gameObject.SetActive(false);
            base.SetupButton(text, color, sprite, interactable);
        }

        protected override void SetSelected()
        {
            base.SetSelected();
            _selectedState.gameObject.SetActive(true);
        }
    }
}
