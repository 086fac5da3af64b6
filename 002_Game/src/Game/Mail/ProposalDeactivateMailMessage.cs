/*
 * Promo-carrying ProposalMailMessage subtype that differs from its siblings only by its type.
 */
namespace Game.Mail
{
    public class ProposalDeactivateMailMessage : ProposalMailMessage
    {
        public ProposalDeactivateMailMessage(PromoController.Promo promo) : base(promo)
        {
        }
    }
}
