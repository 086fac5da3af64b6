/*
 * Promo-carrying ProposalMailMessage subtype that differs from its siblings only by its type.
 */
namespace Game.Mail
{
	public class ProposalActivateMailMessage : ProposalMailMessage
	{
		public ProposalActivateMailMessage(PromoController.Promo promo) : base(promo)
		{
		}
	}
}
