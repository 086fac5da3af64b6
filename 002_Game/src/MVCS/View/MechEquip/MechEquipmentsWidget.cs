/*
 * Manages a row of EquipmentSlotButtons, with one button per mech slot index. It forwards their
 * clicks through OnSelect. SetMech shows each slot the mech has and fills it with installed or
 * shop equipment depending on the mode. SetDisabled applies to every button.
 */
using MVCS.Model;
using Solvovel.App.Components.Links;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace MVCS.View.MechEquip
{
public class MechEquipmentsWidget : MonoBehaviour
{
    [SerializeField]
    private EquipmentSlotButton[] _buttons;

    public Signal<EquipmentSlotButton> OnSelect = new Signal<EquipmentSlotButton>();

    private void Awake()
    {
        // These mappings are tied to this component and released in OnDestroy through DisposeBy.
        foreach (EquipmentSlotButton button in _buttons)
            button.OnClick.MapListener(OnEquipmentSelect).DisposeWith(this);
    }

    private void OnDestroy()
    {
        this.DisposeBy();
    }

    private void OnEquipmentSelect(EquipmentSlotButton slotButton)
    {
        OnSelect.Dispatch(slotButton);
    }

    public void SetMech(MechFullInfo mech, MechShopMode mode)
    {
        // A null mech leaves the buttons as they were.
        if (mech == null)
            return;

        for (int i = 0; i < _buttons.Length; i++)
        {
            // A slot is shown only when its flags, read as an int, are above zero; zero hides the
            // button.
            if ((int)mech.GetSlotFlags(i) > 0)
            {
                _buttons[i].Show();

                // Depot mode reads the installed equipment. Any other mode reads
                // GetEquipmentForShop.
                _buttons[i].SetEquip(mode == MechShopMode.Depot
                                         ? mech.GetEquipmentInSlot(i)
                                         : mech.GetEquipmentForShop(i));
                _buttons[i].SetSlotType(mech.GetPrimarySlotType(i));
            }
            else
            {
                _buttons[i].Hide();
            }
        }
    }

    public void SetDisabled(bool value)
    {
        foreach (EquipmentSlotButton slot in _buttons)
            slot.SetDisabled(value);
    }
}
}
