/*
 * Builds birthday mail from a server inbox message: it copies title and text and sets the popup
 * type from parameter keys. "announce" gives Announcement, "during_event_notice" gives Running,
 * and "start_event" gives Start plus a gold reward from a parameter matched case-insensitively.
 * When several keys appear, the last one in the list wins. With none, PopupType keeps its default,
 * Announcement.
 */
using BattleMechs.Client.Message;
using Game.Localization;

namespace Game.Mail {
    public class BirthdayMailMessage : InboxMailMessage {

        public BirthdayMailMessage(InboxMessage msg) : base(msg) {
            Title = msg.title;
            Text = msg.text;

            foreach (var param in msg.parameters) {
                if (param.key == "announce") {
                    PopupType = BirthdayPopup.HappyBirthdayPopupType.Announcement;
                }

                if (param.key == "start_event") {
                    PopupType = BirthdayPopup.HappyBirthdayPopupType.Start;

                    StringToString reward = msg.parameters.Find(x => string.Compare(x.key, "special/hb_2016_reward_start", System.StringComparison.OrdinalIgnoreCase) == 0);
                    RewardGold = reward.value;
                }

                if (param.key == "during_event_notice") {
                    PopupType = BirthdayPopup.HappyBirthdayPopupType.Running;
                }
            }
        }

        public BirthdayMailMessage(StorageType storageType, string id) : base(storageType, id) {

        }

        public string Title { get; private set; }
        public string Text { get; private set; }
        public BirthdayPopup.HappyBirthdayPopupType PopupType { get; private set; }
        public string RewardGold { get; private set; }
        public string RewardSilver { get; private set; }
    }
}
