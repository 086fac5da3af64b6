/*
 * Message types posted through the mail messenger. The equip-screen message carries a slot index,
 * mech info and mech slot index and is stored as a long-term notification with an id generated
 * from "ScreenData". Each wallet-change subclass fixes CurrencyId in its constructor, so
 * subscribers can tell the currency from the message type alone. The festival variant takes its
 * currency from the caller.
 */
using System.Runtime.CompilerServices;
using ZENRIVAN.Logs;
using ExitGames.Client.Photon;

namespace Game.Mail
{
    public class EquipScreenDataMailMessage : MailMessage
    {
        public int SlotIndex { get; private set; }
        public int MechSlotIndex { get; private set; }


        public MechFullInfo Mech { get; private set; }

        /// <summary>
        /// The argument order is slot index, mech info, then mech slot index, which differs from
        /// the order of the properties.
        /// </summary>
        public EquipScreenDataMailMessage(int slotIndex, MechFullInfo mechInfo, int mechSlot) : 
            base(StorageType.LONGTERM_NOTIFICATION, MailMessage.GenMessageId("ScreenData"))
        {
            SlotIndex = slotIndex;
            MechSlotIndex = mechSlot;
            Mech = mechInfo;
        }
    }

    public class WalletSoftChangedMailMessage : WalletChangedMailMessage
    {
        public WalletSoftChangedMailMessage()
        {
            CurrencyId = Price.CurrencyType.SOFT;
        }
    }

    public class WalletHardChangedMailMessage : WalletChangedMailMessage
    {
        public WalletHardChangedMailMessage()
        {
            CurrencyId = Price.CurrencyType.HARD;
        }
    }

    public class WalletWPChangedMailMessage : WalletChangedMailMessage
    {
        public WalletWPChangedMailMessage()
        {
            CurrencyId = Price.CurrencyType.WP;
        }
    }

    public class WalletInfluenceChangedMailMessage : WalletChangedMailMessage
    {
        public WalletInfluenceChangedMailMessage()
        {
			CurrencyId = Price.CurrencyType.INFLUENCE;
        }
    }

    public class WalletFestivalMoneyChangedMailMessage : WalletChangedMailMessage
    {
        /// <summary>
        /// Unlike the other wallet messages, the currency here is chosen by the caller, so one type
        /// covers any currency passed in.
        /// </summary>
        public WalletFestivalMoneyChangedMailMessage(Price.CurrencyType currency)
        {
            CurrencyId = currency;
        }
    }
}
