/*
 * Message with no payload, stored as an immediate notification, whose id is generated from the
 * type's full name string.
 */
namespace Game.Mail
{
    public class ProductsUpdatedMailMessage : MailMessage
    {
        public ProductsUpdatedMailMessage() : base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(ProductsUpdatedMailMessage).ToString()))
        {
        }
    }
}
