/*
 * Publishes a text message to a channel through the clan REST resource; DoRequest issues the call
 * with the stored channel and text and returns its Holder, while try count and timeouts go to the
 * base request.
 */
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Communication;
using BattleMechs.Client.Api.V1.Notifications;
using System;

namespace Game.Core
{
    public class PublishMessageRequest : ChannelRequest<TextMessage, PublishMessageRequest>
    {
        private string _text;

        public PublishMessageRequest(Channel channel, string text, OnSuccess onSuccess, OnFailure onFailure, int maxTryCount, float[] timeouts = null)
            : base(channel, onSuccess, onFailure, maxTryCount, timeouts)
        {
            _text = text;
        }

        protected override Holder DoRequest(Action<TextMessage> onSuccess, ErrorCallback onFailure)
        {
            return RestApiClient.ClanResource.PublishMessage( this._channel,  this._text,onSuccess, onFailure);
        }
    }
}
