/*
 * Exposes the game mode queue models, a separate skirmish queue, and whether a popup should show.
 */
using System.Collections.Generic;

namespace MVCS.Services.Modes
{
    public interface IModesQueueService
    {
        bool NeedShowPopup { get; }
        List<QueueModel> ModeQueues { get; }
        QueueModel SkirmishModel { get; }
    }
}
