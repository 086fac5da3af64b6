/*
 * A service that subscribes to MasterServerManagerLaunched mail, while its Begin, End and
 * MailReceived bodies are all empty.
 */
using Game.Mail;

namespace Game.Core
{
    public class CheatsService : Service, IMailSubscriber<MasterServerManagerLaunched>
    {
        #region Service
        public override void Begin()
        {
        }

        public override void End()
        {
        }
        #endregion

        #region IMailSubscriber<MasterServerManagerLaunched>
        public void MailReceived(MasterServerManagerLaunched message)
        {
        }
        #endregion
    }
}
