/*
 * Shows the lunar festival's currency count in a label and offers a button that opens the currency
 * purchase popup. The label is refreshed when the panel is enabled, after each successful product
 * purchase and when the player finishes loading. Both subscriptions are removed again when the
 * panel is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Core;
using Core.State.States;
using BattleMechs.Client.Message;

public class FestivalCurrencyPanel : MonoBehaviour
{
    [SerializeField]
    CanvasGroup _buttonGroup;
    [SerializeField]
    Text _count;

    private void OnEnable()
    {
        Refresh();
        ApplicationContext.MoneyController.onProductBoughtSuccess += OnProductBoughtSuccess;
        Player.playerLoadedEvent += Refresh;
    }

    private void OnDisable()
    {
        // OnEnable subscribes without a null check, so this guard only protects the unsubscribe.
        if (ApplicationContext.MoneyController != null)
            ApplicationContext.MoneyController.onProductBoughtSuccess -= OnProductBoughtSuccess;
        Player.playerLoadedEvent -= Refresh;
    }

    private void OnProductBoughtSuccess(MoneyController.Product product, VerifyPurchaseResponse responce)
    {
        Refresh();
    }

    public void Refresh()
    {
        LunarFestival festival = MenuContext.FestivalManager.GetFestival<LunarFestival>();
        // When no festival is found or it is inactive, the label keeps whatever text it already
        // had instead of being cleared.
        if (festival != null && festival.IsActive())
            _count.text = UIUtils.GetFormattedStringForMoney(festival.GetCurrencyCount());
    }

    public void OnBuyPumpkinsButtonClick()
    {
        GameUI.FestivalCurrencyPopup.Create();
    }

    public void SetButtonActive(bool value)
    {
        _buttonGroup.interactable = value;
        // With alpha 0 the button is invisible but still takes up its space in the layout;
        // interactable false stops it from taking clicks.
        _buttonGroup.alpha = value ? 1 : 0;
    }
}
