namespace MVCS.Services.ScratchCards
{
    /// <summary>
    /// Scratch cards sold in stores: opens the page that describes them and the page of the stores
    /// that sell them.
    /// </summary>
    public interface IScratchCardsService
    {
        void OpenScratchCardsLinkDescription();
        void OpenScratchCardsLink();
    }
}
