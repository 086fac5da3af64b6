/*
 * Mail message that carries a localization key, an idle duration and a collection of offer ids,
 * all fixed at construction because the setters are private.
 */
using BattleMechs.Client.Message;
using Collections = BattleMechs.Client.Message.Collections;

namespace Game.Mail
{
    public class OfferTooltipMailMessage : MailMessage
    {
        public string LocalizationKey { get; private set; }
        /// <summary>
        /// OfferTooltip divides this by 1000 before passing it to the tween, so 3000 becomes 3.
        /// </summary>
        public float  IdleDuration    { get; private set; }
        public Collection<string> OffersId { get; private set; }

        public OfferTooltipMailMessage(string key, float idleDuration, Collection<string> offers)
        {
            LocalizationKey = key;
            IdleDuration    = idleDuration;
            OffersId        = offers;
        }
    }
}
