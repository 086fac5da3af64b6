using BattleMechs.Client.Message.Battle;
using ClientCommon.DataStructures;
using Game.Mail;

namespace GameUI
{
    /// <summary>
    /// Message that there was a combat, and the player should see the results of this combat
    /// </summary>
    public class PostCombatResultMailMessage : MailMessage
    {
        /// <summary>
        /// Kept as a long-term notification, with an id generated from the type name, so one result
        /// is pending at a time.
        /// </summary>
        public PostCombatResultMailMessage(BattleResultMessage result, int screenMode) : base(StorageType.LONGTERM_NOTIFICATION, GenMessageId(typeof(PostCombatResultMailMessage).ToString()))
        {
            Result = result;
            ScreenMode = screenMode;
        }

        public BattleResultMessage Result { get; private set; }
        public int ScreenMode { get; private set; }
    }
}
