/*
 * Sale dialog for one owned item, either equipment or a mech. Create loads the prefab and looks up
 * the sellable by upgrade type and id. OnShow fills the name, level and soft-currency sale price,
 * and shows the hint and skin widgets according to the item kind. The sell button opens a
 * confirmation popup only when the item can be sold. Create sets the item that OnShow reads, so it
 * has to run first.
 */
using BattleMechs.Client.Message;
using BattleMechs.ResourceLoader;
using GameUI;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

public class SalePopup : Window
{

    [SerializeField]
    private Text _name;

    [SerializeField]
    private Text _level;

    [SerializeField]
    private Text _price;

    [SerializeField]
    private Text _equipmentHint;

    [SerializeField]
    private EquipmentRenderer _itemImage;

    [SerializeField]
    private GameObject _skinPanel;
    
    [SerializeField]
    private Text _skinCount;

    [SerializeField]
    private Text _skinWarning;

    /// <summary>
    /// Set only in Create from SaleController.FindSellable.
    /// </summary>
    private ISellableItem _item;

    public static SalePopup Create(UpgradeType type, string itemId) {
        var ui = UIUtils.InstantinateElement("UI/Popups/SalePopup").GetComponent<SalePopup>();
        ui._item = SaleController.FindSellable(type, itemId);
        return ui;
    }

    public override void OnShow()
    {
        base.OnShow();
        // Items that are neither equipment nor mechs leave every label unchanged.
        if (_item is EquipmentFullInfo) {
            var equipmentInfo = _item as EquipmentFullInfo;
            _name.text = equipmentInfo.Name;
            _level.text = equipmentInfo.DisplayLevel.ToString();
            _price.text = equipmentInfo.GetSaleCost().Get(Price.CurrencyType.SOFT).ToString();
            _equipmentHint.gameObject.SetActive(false);
            _skinPanel.SetActive(false);
            _skinWarning.gameObject.SetActive(false);
            RenderEquipmentImage(equipmentInfo);
        }
        else if (_item is MechFullInfo) {
            var mechInfo = _item as MechFullInfo;
            _name.text = mechInfo.Name;
            _level.text = mechInfo.DisplayLevel.ToString();
            _price.text = mechInfo.GetSaleCost().Get(Price.CurrencyType.SOFT).ToString();
            // The equipment hint is shown only for mechs.
            _equipmentHint.gameObject.SetActive(true);
            // The skin panel appears only when a mech has more than one acquired skin. For
            // example, 3 acquired skins show a count of 2.
            if (mechInfo.AcquiredSkins != null && mechInfo.AcquiredSkins.Count > 1) {
                _skinPanel.SetActive(true);
                _skinCount.text = (mechInfo.AcquiredSkins.Count - 1).ToString();
                _skinWarning.gameObject.SetActive(true);
            }
            else {
                _skinPanel.SetActive(false);
                _skinWarning.gameObject.SetActive(false);
            }
            RenderMechImage(mechInfo);
        }
    }

    public void OnSellClick()
    {
        // Passing true to CanSell is part of the check that decides whether the confirmation
        // opens.
        if (_item.CanSell(true))
        {
            SaleConfirmationPopup.Create(_item.GetUpgradeType(), _item.Id);
        }

        // The popup closes whether or not the confirmation was opened.
        Close();
    }

    void RenderEquipmentImage(EquipmentFullInfo equipmentInfo)
    {
        // This guard checks the stored item rather than the equipmentInfo argument.
        if (_item != null)
        {
            _itemImage.RenderEquipment(equipmentInfo.TypeId);
        }
    }

    void RenderMechImage(MechFullInfo mechInfo)
    {
        if (mechInfo != null)
        {
            _itemImage.RenderMech(mechInfo);
        }
    }
}
