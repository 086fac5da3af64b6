/*
 * Popup asking the player to confirm selling one item or mech, given by type and id. Create
 * instantiates the prefab and sets both before Unity calls Start, which builds the description
 * from the item's name and display level. OnSellClick locks the OK button and waits for the
 * server. While waiting, Close keeps the popup open and shows the loading splash instead; both
 * callbacks clear the wait before closing.
 */
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Game.Core;
using UnityEngine;
using UnityEngine.UI;

public class SaleConfirmationPopup : GameUI.Window
{
    public static SaleConfirmationPopup Create(UpgradeType type, string itemId)
    {
        GameObject go = UIUtils.InstantinateElement("UI/Popups/SaleConfirmationPopup");
        SaleConfirmationPopup popup = go.GetComponent<SaleConfirmationPopup>();
        popup._type = type;
        popup._itemId = itemId;
        return popup;
    }

    public Animator   waitForserverResponseAnimation;
    public Button     okButton;
    public Text       okText;
    public Text       descText;

    UpgradeType _type;
    string      _itemId;
    bool        _waitForServerResponse;

    const string descTag = "hangar/sell/check";

    public override void Close()
    {
        if (_waitForServerResponse)
        {
            MenuContext.CoreGameUI.ShowLoadingSplash(true);
            return;
        }

        base.Close();
    }

    public override void Start()
    {
        base.Start();

        // Stays empty when the type is neither ITEM nor MECH or the lookup fails, so the text gets
        // an empty name.
        string name = string.Empty;

        if (_type == UpgradeType.ITEM)
        {
            EquipmentFullInfo equipment = SaleController.FindSellable(_type, _itemId) as EquipmentFullInfo;
            if(equipment != null)
                name = string.Format("{0} {1}", equipment.Name, equipment.DisplayLevel) ;
        }
        else if(_type == UpgradeType.MECH)
        {
            MechFullInfo mech = SaleController.FindSellable(_type, _itemId) as MechFullInfo;
            if (mech != null)
                name = string.Format("{0} {1}", mech.Name, mech.DisplayLevel);
        }

        descText.text = Game.Localization.Localization.GetFormattedText(descTag, false, name);
    }

    public void OnSellClick()
    {
        WaitForServerResponse(true);
        BlockOkButton(true);
        MenuContext.SaleController.SellItem(_type, _itemId, (response) => 
        {
            // The flag is cleared first, or Close would show the splash instead of closing.
            WaitForServerResponse(false);
            MenuContext.CoreGameUI.HideLoadingSplash();
            Close();
        },
        (status, code, message) =>
        {
            WaitForServerResponse(false);
            MenuContext.CoreGameUI.HideLoadingSplash();
            MenuContext.SaleController.ShowErrorPopup(code);
            Close();
        });
    }

    public void OnCloseClick()
    {
        Close();

        // Reopens the sale popup for the same item only when no request is pending.
        if (_waitForServerResponse == false)
        {
            MenuContext.ShowSalePopupSignal.Dispatch(SaleController.FindSellable(_type, _itemId));
        }
    }

    void WaitForServerResponse(bool isWait)
    {
        _waitForServerResponse = isWait;
        waitForserverResponseAnimation.gameObject.SetActive(isWait);
    }

    void BlockOkButton(bool isBlocked)
    {
        okButton.interactable = !isBlocked;
        okText.gameObject.SetActive(!isBlocked);
    }
}
