/*
 * Immediate-notification mail message whose id is generated from this class's type name.
 */
using Game.Mail;

namespace Game.Offers
{
    public class OfferCollectionUpdated : MailMessage
    {
        public OfferCollectionUpdated() : base(StorageType.IMMEDIATE_NOTIFICATION,
            GenMessageId(typeof (OfferCollectionUpdated).ToString()))
        {
        }
    }
}
