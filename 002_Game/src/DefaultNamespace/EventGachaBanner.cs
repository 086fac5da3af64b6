/*
 * Displays one gacha container as a banner. Show fills in the localized name, applies the
 * container's lottery style and starts a countdown to its end time. The countdown rewrites the
 * timer text on each tick and hides the banner when time runs out. A click dispatches OnShowGacha
 * for whoever listens, and removal stops the countdown routine.
 */
using BattleMechs.Client.Message.Gacha;
using DefaultNamespace;
using Game.Localization;
using MVCS.Services;
using Solvovel.App.Components.Widgets;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;
using UI_2._0.Events;
using UnityEngine;
using UnityEngine.UI;

namespace DefaultNamespace
{
    public class EventGachaBanner : UnityView
    {
        [SerializeField]
        private Text _label;
        
        [SerializeField]
        private EventStyleParts _events;

        [SerializeField]
        private TextWidget _timer;
        
        public readonly Signal OnShowGacha = new Signal();
        private Coroutine _timerRoutine;

        public void Show(GachaContainerSettings container)
        {
            _label.text = container.Name.Localize();
            ResetTimer(container.ToTime);
            _events.ApplyStyle(container.LotteryStyleId);
        }

        private void ResetTimer(long time)
        {
            // The routine is passed by ref so the helper can keep it in _timerRoutine, which
            // OnRemove stops; the end callback hides the banner.
            TimerUtils.UpdateUntil(ref _timerRoutine, time, UpdateTimer, ()=>this.TrySetActive(false));
        }

        private void UpdateTimer(long timeLastsSec)
        {
            _timer.Value.text = UIUtils.GetStringForSeconds(timeLastsSec);
        }

        public void WidgetClicked()
        {
            OnShowGacha.Dispatch();
        }

        protected override void OnRemove()
        {
            base.OnRemove();
            // Stops the countdown so it does not keep updating or hiding a removed view.
            _timerRoutine.TryStop();
        }
    }
}
