/*
 * Purchase lifecycle states: created, running and finished.
 */
namespace Game.Offers
{
    public enum PurchaseState
    {
        Created,
        Running,
        Finished
    }
}
