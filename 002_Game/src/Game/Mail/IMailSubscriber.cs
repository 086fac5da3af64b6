namespace Game.Mail
{
    using Common;

    /// <summary>
    /// Subscriber to mail messages
    /// </summary>
    public interface IMailSubscriber<T>
    {
        /// <summary>
        /// Called before message goes to mail box
        /// </summary>
        void MailReceived(T message);
    }
}
