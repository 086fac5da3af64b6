namespace MVCS.Controller
{
    /// <summary>
    /// A lottery's gacha container named by its happening's id and its own.
    /// </summary>
    public class LotteryContainerQualifiedId
    {
        public LotteryContainerQualifiedId(string happeningId, string containerId)
        {
            HappeningId = happeningId;
            ContainerId = containerId;
        }

        public string HappeningId { get; private set; }

        public string ContainerId { get; private set; }
    }
}
