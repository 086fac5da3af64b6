/*
 * A single country entry that shows a flag and names, and raises an inspector-wired UnityEvent
 * carrying its FlagIconInfo when it becomes selected. Initialize must run first; until it has,
 * selection is ignored.
 */
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;
using GameUI;
using UnityEngine;
using UnityEngine.UI;

namespace UI_2._0.Specials.Clan
{
    public class CountryListItem : MonoBehaviour
    {
        [SerializeField] Text _shortName;
        [SerializeField] Text _fullName;
        [SerializeField] Image _flagImage;
        [SerializeField] Toggle _toggle;
        [SerializeField] CountrySelected _onCountrySelected;

        FlagIconInfo _info;

        public void Initialize(FlagIconInfo info, bool selected)
        {
            _shortName.TrySetText(info.ShortName);
            _fullName.TrySetText(info.CountryName);
            _flagImage.May(fi => fi.sprite = info.Sprite);
            // The initial toggle state comes from the selected argument, not from info.IsSelected.
            _toggle.May(t => t.isOn = selected);
            _info = info;
        }

        public void SetSelected(bool value)
        {
            // Only a change to selected is forwarded. Deselection, or a call before Initialize,
            // does nothing.
            if (value && _info != null)
            {
                _onCountrySelected.Invoke(_info);
            }
        }
        
        /// <summary>
        /// A concrete subclass of the generic UnityEvent, so the event can be serialized and wired
        /// in the inspector.
        /// </summary>
        [System.Serializable]
        private class CountrySelected : UnityEngine.Events.UnityEvent<FlagIconInfo> { }
    }
}
