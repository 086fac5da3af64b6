/*
 * Posts a soft currency amount to the "offerwall" resource's "register" path as XML and returns a
 * promise of the answer. Failures are parsed as ErrorMessage.
 */
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Offerwall;
using RSG;

namespace RestClient
{
	public class OfferWallResource : PromiseResource
	{
		public OfferWallResource() : base("offerwall")
		{
		}

		public IPromise<OfferWallResponseMessage> Register(long amount)
		{
			return DoPost<OfferWallResponseMessage, ErrorMessage>("register", new OfferWallRequestMessage { SoftAmount = amount }, "application/xml");
		}
	}
}
