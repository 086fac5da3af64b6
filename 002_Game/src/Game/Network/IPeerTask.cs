/*
 * One Photon peer operation, begun with StartOperation and fed operation responses, status changes
 * and events. It ends through its success or fail callbacks or through ForceFinish, and it exposes
 * its elapsed and timeout times.
 */
using ExitGames.Client.Photon;
using System;

namespace Game.Network
{
    public interface IPeerTask
    {
        string LogTag { get; }

        event Action SuccessCallback;
        event Action<PeerTaskFailReason> FailCallback;
        void ForceFinish(ForceFinishReason reason);
        void StartOperation();
        void OnOperationResponse(OperationResponse operationResponse);
        void OnStatusChanged(StatusCode statusCode);
        void OnEvent(EventData photonEvent);
        long ElapsedTime();
        long TimeoutTime();
    }
}
