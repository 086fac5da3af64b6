/*
 * Mail message that reports a failed squad request as an immediate notification, carrying the
 * status, response error code and error message.
 */
using BattleMechs.Client.Message;
using BattleMechs.ResourceLoader;
using Game.Beg;

namespace Game.Mail
{
    public class SquadErrorMessage : MailMessage 
    {
        /// <summary>
        /// The message id comes from this class's full type name, and the three properties are set
        /// only here.
        /// </summary>
        public SquadErrorMessage(int status, ResponseError code, ErrorMessage message)
            : base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(SquadErrorMessage).ToString()))
        {
            Status = status;
            ErrorCode = code;
            ErrorMessage = message;
        }

        public int Status
        {
            get;
            private set;
        }

        public ResponseError ErrorCode
        {
            get;
            private set;
        }
        
        public ErrorMessage ErrorMessage
        {
            get;
            private set;
        }

    }
}
