/*
 * Chooses what a failed money check does; the wallet's CheckEnoughMoney defaults to
 * TryExchangeOrOpenBank.
 */
namespace MVCS.Services.Player
{
    public enum FailStrategy
    {
        None,
        OpenBank,
        TryExchangeOrOpenBank
    }
}
