using BattleMechs.Client.Message.Buff;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.Gacha.Buffs.Widgets
{
    /// <summary>
    /// One buff in the buff shop's list: its icon, bonus and duration, whether the player holds
    /// or runs it, and a mark while it is new to the player. A click raises OnClick.
    /// </summary>
    public class BuffListElement : MonoBehaviour
    {
        [SerializeField] private GameObject _icon;
        [SerializeField] private Text _percentage;
        [SerializeField] private Text _duration;
        [SerializeField] private GameObject _storedMark;
        [SerializeField] private GameObject _activeMark;
        [SerializeField] private GameObject _newMark;
        [SerializeField] private Button _button;

        public readonly Signal OnClick = new Signal();

        public string Id { get; private set; }

        private void Awake()
        {
            _button.May(x => x.onClick.AddListener(OnClick.Dispatch));
        }

        public void Setup(BuffInfo buff)
        {
            Id = buff.Id;
            ChangeIconById.Change(buff.GetIconId(), _icon);
            _percentage.TrySetText("+" + buff.Percentage + "%");
            // The server gives durations in milliseconds.
            _duration.TrySetText(UIUtils.GetTimeFilterStringForSeconds(buff.Duration / 1000));
            _storedMark.TrySetActive(buff.IsStored());
            _activeMark.TrySetActive(buff.GetElapsedTimeInSeconds() > 0);
            _newMark.TrySetActive(buff.IsNew() || buff.IsNewActive());
        }

        public void Delete()
        {
            Destroy(gameObject);
        }
    }
}
