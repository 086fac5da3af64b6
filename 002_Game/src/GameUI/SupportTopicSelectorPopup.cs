/*
 * Shows one button per serialized support topic, labelled with the localized topic key. Clicking a
 * button passes that topic to the callback given to Create and then closes the popup.
 */
namespace GameUI
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;
    using Game.Localization;

    public class SupportTopicSelectorPopup : Window
    {
        [SerializeField]
        private Text _captionText;

        [SerializeField]
        private Transform _verticalContainer;

        public GridButtonsForPopup buttons;

        [SerializeField]
        private SupportTopics[] _topics;

        private string _selectedTopic;
        private Action<SupportTopics> _onTopicSelected;

        public static SupportTopicSelectorPopup Create(Action<SupportTopics> onSelection)
        {
            SupportTopicSelectorPopup popup = UIUtils.InstantinateElement("UI/Popups/SupportTopicSelectorPopup").GetComponent<SupportTopicSelectorPopup>();
            popup._onTopicSelected = onSelection;
            return popup;
        }

        public override void Start()
        {
            base.Start();

            foreach (SupportTopics topic in _topics)
            {
                string text = Localization.GetText(topic.Topic, false);
                // The callback receives a new SupportTopics with the same Topic and Payload, made
                // on each pass, so each button's closure keeps its own value instead of the
                // serialized array element.
                SupportTopics tmpTopic = new SupportTopics
                {
                    Topic = topic.Topic,
                    Payload = topic.Payload,
                };

                buttons.AddButton(new ButtonForPopupParameters
                {
                    Text = text,
                    OnClick = () =>
                    {
                        // The callback runs before Close.
                        _onTopicSelected(tmpTopic);
                        Close();
                    }
                });
            }
        }
    }
}
