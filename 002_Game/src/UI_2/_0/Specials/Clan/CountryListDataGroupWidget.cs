/*
 * Country list for the country popups: a data-group widget producing one renderer per
 * FlagIconInfo. Each renderer shows the flag, short and full names, and a selection toggle. When
 * the user turns a toggle on, the item's OnSelected callback is invoked with the country name. A
 * renderer cannot be switched off by the user.
 */
using BattleMechs.Client.Api.V1.Semaphore;
using Solvovel.App.Components;
using Solvovel.App.Components.DataGroup;
using Solvovel.App.Components.Widgets;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using GameUI;
using Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace UI_2._0.Specials.Clan
{
    /// <summary>
    /// A typed specialization only; the list behaviour comes from DynamicDataGroupWidget.
    /// </summary>
    public class CountryListDataGroupWidget : DynamicDataGroupWidget<FlagIconInfo, CountryListItemRenderer>
    {
    }
    public class CountryListItemRenderer : BaseWidget, IItemRenderer<FlagIconInfo>
    {
        [SerializeField] Image _flag;
        [SerializeField] Toggle _selection;
        [SerializeField] Text _shortName;
        [SerializeField] Text _fullName;

        FlagIconInfo Data { get; set; }

        public void SetData(FlagIconInfo data)
        {
            Data = data;
            // Every data assignment repaints the whole row, including the toggle state.
            UpdateState();
        }

        void UpdateState()
        {
            // The listener is removed while isOn is set from data, so filling the row does not
            // report a selection. It is added back afterwards, which also keeps it from being
            // added twice.
            _selection.onValueChanged.RemoveListener(OnToggleValueChanged);
            _flag.sprite = Data.Sprite;
            _selection.isOn = Data.IsSelected; 
            _shortName.text = Data.ShortName;
            _fullName.text = Data.CountryName;
            _selection.onValueChanged.AddListener(OnToggleValueChanged);
        }

        void OnToggleValueChanged(bool value)
        {
            if (value)
            {
                Data.OnSelected.SafeInvoke(Data.Name);
            }
            else
            {
                // Turning a selected row off is undone. Setting isOn back to true raises
                // value-changed again with true, which reports the same country once more.
                _selection.isOn = true;
            }
        }

        void OnDestroy()
        {
            // DisposeBy runs on the renderer when it is destroyed.
            this.DisposeBy();
        }
    }
}
