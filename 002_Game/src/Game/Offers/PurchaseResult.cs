/*
 * Purchase outcomes: Unknown is zero, the other outcomes run from 1 to 9, and Success stands apart
 * at 255.
 */
namespace Game.Offers
{
    public enum PurchaseResult
    {
        Unknown = 0,
        Timeout,
        ValidationFailure,
        ServerError,
        PurchasesLimitExceeded,
        Canceled,
        ProductNotFound,
        NotEnoughMoney,
        Forbidden,
        AlreadyOwn,
        Success = 255
    }
}
