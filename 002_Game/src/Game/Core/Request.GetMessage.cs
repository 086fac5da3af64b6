/*
 * Fetches up to maxMsgCount message envelopes from a channel, relative to lastMsgID, through the
 * clan REST resource; DoRequest forwards the stored parameters and callbacks, and try count and
 * timeouts go to the base request.
 */
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Communication;
using System;
using System.Collections.Generic;

namespace Game.Core
{
    public class GetMessagesRequest : ChannelRequest<IEnumerable<ChannelMessageEnvelop>, GetMessagesRequest>
    {
        private int _maxMsgCount;
        private string _lastMsgID;

        public GetMessagesRequest(Channel channel, int maxMsgCount, string lastMsgID, OnSuccess onSuccess, OnFailure onFailure, int maxTryCount, float[] timeouts = null)
            : base(channel, onSuccess, onFailure, maxTryCount, timeouts)
        {
            _maxMsgCount = maxMsgCount;
            _lastMsgID = lastMsgID;
        }

        protected override Holder DoRequest(Action<IEnumerable<ChannelMessageEnvelop>> onSuccess, ErrorCallback onFailure)
        {
            return RestApiClient.ClanResource.GetMessages(this._channel, this._maxMsgCount, this._lastMsgID, onSuccess, onFailure);
        }
    }

}
