/*
 * One event tab in the best-pilot panel. It shows the event name and either a countdown or an
 * "expired" label, switches its icon between active and passive, and reports clicks to
 * BestPilotUIScreenPart using its configured _index.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Localization;

namespace GameUI
{
    public class BestPilotInfoElement : MonoBehaviour
    {
        private const string _timeWilltag = "will be in";
        private const string _timeEndTag = "expired";
        private const string _timeRemainTag = "remain time";

        [SerializeField]
        private BestPilotUIScreenPart _bestPilot;

        [SerializeField]
        private Text _name;

        [SerializeField]
        private TimerUpgrade _time;

        /// <summary>
        /// Must equal this element's position in the owner's _infoElements array, because the owner
        /// highlights tabs by comparing this value with the array index.
        /// </summary>
        [SerializeField]
        private int _index;

        [SerializeField]
        private ChangeIconById _icon;

        public void Show(bool show)
        {
            gameObject.SetActive(show);
        }

        public void SetState(bool active)
        {
            ChangeIconById.Change(active ? "active" : "passive", _icon.gameObject);
        }

        public void SetInfo(string name, float time, bool isActive)
        {
            _name.text = name;
            // With isActive the countdown is labelled as remaining time, otherwise as time until
            // start; the doubled braces leave a literal {0} in the format string passed to the
            // timer.
            _time.Show(time, null, isActive ? FontColor.GetActive($"{Localization.GetText(_timeRemainTag, false)} {{0}}") : FontColor.GetActive($"{Localization.GetText(_timeWilltag, false)} {{0}}"), true, true);
        }

        public void SetInfo(string name)
        {
            _name.text = name;
            _time.text = FontColor.GetDisable(Localization.GetText(_timeEndTag, false));
        }

        public void OnClick()
        {
            _bestPilot.OnInfoElementClick(_index);
        }
    }
}
