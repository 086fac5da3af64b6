/*
 * Immediate-notification message that reports a finished promo by a PromoCode value rather than by
 * a Promo object.
 */
namespace Game.Mail
{
    public class PromoFinishedMailMessage : MailMessage
    {
        public enum PromoCode : int
        {
            AsianNY = 1
        }

        public PromoCode Code { get; private set; }

        /// <summary>
        /// A null message id goes to the base, where the other message types here generate one.
        /// </summary>
        public PromoFinishedMailMessage(PromoCode code) : base(StorageType.IMMEDIATE_NOTIFICATION, null)
        {
            Code = code;
        }
    }
}
