/*
 * Shows the player's pumpkin balance and controls the buy-pumpkins button. The balance refreshes
 * when the panel is enabled, after a purchase and when the player loads, and the handlers are
 * attached only while enabled.
 */
using BattleMechs.Client.Message;
using Game.Core;
using UnityEngine;
using UnityEngine.UI;
using MoneyController = Game.MoneyController;

public class PumpkinsPanel : MonoBehaviour
{
    #region Inspector Variables

    [SerializeField] private Text _count;
        
    [SerializeField] private CanvasGroup _buttonGroup;
    
    #endregion

    private void OnEnable()
    {
        Refresh();
        ApplicationContext.MoneyController.onProductBoughtSuccess += OnProductBoughtSuccess;
        Player.playerLoadedEvent += Refresh;
    }

    private void OnDisable()
    {
        ApplicationContext.MoneyController.onProductBoughtSuccess -= OnProductBoughtSuccess;
        Player.playerLoadedEvent -= Refresh;
    }

    private void OnProductBoughtSuccess(MoneyController.Product product, VerifyPurchaseResponse responce)
    {
        Refresh();
    }

    public void Refresh()
    {
        HalloweenFestival halloweenFestival = MenuContext.FestivalManager.GetFestival<HalloweenFestival>();
        // The text is left as it is when the festival is missing or inactive.
        if (halloweenFestival != null && halloweenFestival.IsActive())
        {
            _count.text = UIUtils.GetFormattedStringForMoney(halloweenFestival.GetCurrencyCount());
        }
    }

    public void OnBuyPumpkinsButtonClick()
    {
        GameUI.PumpkinsPopup.Create();
    }

    /// <summary>
    /// Passing false hides the button group with alpha 0 and blocks its input; true shows it fully.
    /// </summary>
    public void SetButtonActive(bool value)
    {
        _buttonGroup.interactable = value;
        _buttonGroup.alpha = value? 1: 0;
    }
}
