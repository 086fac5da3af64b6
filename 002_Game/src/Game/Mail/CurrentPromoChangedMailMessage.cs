/*
 * Message type that wraps a PromoController.Promo and adds nothing to ProposalMailMessage except
 * its own distinct type.
 */
namespace Game.Mail
{
    public class CurrentPromoChangedMailMessage : ProposalMailMessage
    {
        public CurrentPromoChangedMailMessage(PromoController.Promo promo) : base(promo)
        {
        }
    }
}
