/*
 * Base for retried requests tied to a communication Channel; it stores the channel for subclasses
 * and passes callbacks, try count and timeouts to SimpleGuaranteedRequest, with C being the
 * concrete subclass.
 */
using BattleMechs.Client.Api.V1.Communication;

namespace Game.Core
{
    public abstract class ChannelRequest<T, C> : SimpleGuaranteedRequest<T, C>
        where C : ChannelRequest<T, C>
    {
        protected Channel _channel;

        public ChannelRequest(Channel channel, OnSuccess onSuccess, OnFailure onFailure, int maxTryCount, float[] timeouts = null)
            : base(onSuccess, onFailure, maxTryCount, timeouts)
        {
            this._channel = channel;
        }
    }
}
