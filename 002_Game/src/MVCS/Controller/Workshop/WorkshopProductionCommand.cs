/*
 * Starts production of the selected parts pack in one workshop slot. Execute checks the wallet
 * against the pack's first price entry. Only when that check resolves does DoRunContract show the
 * loading splash, run the contract through the service, hide the splash and resolve the injected
 * completion promise. A failed check or a failed service call rejects that promise instead.
 */
using BattleMechs.Client.Message.Workshop;
using MVCS.Model;
using MVCS.Services;
using MVCS.Services.Player;
using Solvovel.App.MVCS.Commands;
using RSG;
using Zenject;

namespace MVCS.Controller.Workshop
{
  public class WorkshopProductionCommand : ICommand
  {
    [Inject] private WorkshopService _workshopService;
    [Inject] private IWalletService _wallet;
    [Inject] private IScreenManager _screenManager;

    [Inject] private WorkshopComponentData _component;
    [Inject] private int _slotId;
    [Inject] private Promise _complete;
    
    public void Execute()
    {
      var selectedContract = _component.SelectedComponent;
      _wallet.CheckEnoughMoney((CurrencyCount)selectedContract.Price[0], "workshop/start-production", "workshop", FailStrategy.TryExchangeOrOpenBank).Then(() =>
      {
        DoRunContract(_component.ShardId, selectedContract.ItemId, _slotId);
      }).Catch(x => _complete.Reject(x));
    }

    private void DoRunContract(string shardId, string itemId, int slotId)
    {
      _screenManager.ChangeLoadingSplashVisibility(true);
      _workshopService.RunContract(shardId, itemId, slotId)
        .Then(() => _screenManager.ChangeLoadingSplashVisibility(false))
        .Then(() => _complete.Resolve())
        .Catch(x => _complete.Reject(x)); 
    }
  }
}
