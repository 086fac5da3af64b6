/*
 * Tracks two flag sets during a battle: actor state (alive, dead, match not started) and
 * spawn-panel state (shown, hidden, all mechs dead). After every change, it posts both in a
 * MatchCurrencyStateChangedMailMessage to the mail inbox. Begin resets the flags and subscribes
 * only once the resurrection service is enabled, either right away or when its enabled event
 * fires. Panel events react only to views that implement ISpawnPanel. Player and match-start
 * events recompute the actor flags, and losing the actor also checks whether every mech is out.
 */
using Game.Actor;
using Game.Core;
using Game.Mail;
using Solvovel.App.Utils.Extensions;

namespace UI.Battle.Resurrection
{
    public class MatchCurrencyStateManager : Service
    {
        private MatchActorState _actorState;
        private MatchSpawnPanelState _panelState;

        /// <summary>
        /// Each call posts a new message holding both current flag sets, even when nothing changed.
        /// </summary>
        private void SetMatchUiState()
        {
            MailMessenger.AddMessageToInbox(new MatchCurrencyStateChangedMailMessage(_panelState, _actorState));
        }

        public override void Begin()
        {
            _actorState = MatchActorState.MatchNotStarted;
            // Starting values: the match has not begun and the spawn panel is hidden.
            _panelState = MatchSpawnPanelState.SpawnPanelHidden;

            if(!MatchContext.ResurrectionService.IsEnabled)
            {
                // If the service is not enabled yet, Init waits for its enabled event; until then
                // no messages are posted.
                MatchContext.ResurrectionService.OnResurrectionServiceEnabled.MapListener(Init);
            }
            else
            {
                Init();
            }
        }

        public override void End()
        {
            Unsubscribe();
        }

        private void Init()
        {
            Subscribe();
            // Computes the flags once after subscribing, since the player may already exist when
            // Init runs.
            CalculateState(PlayerActor.instance);
        }

        private void Subscribe()
        {
            MatchContext.BattleViewsNavigator.OnViewAppeared += OnSpawnPanelShowed;
            MatchContext.BattleViewsNavigator.OnViewDisappeared += OnSpawnPanelHided;
            PlayerActor.InstanceChangedEvent += OnActorChanged;
            Game.Match.Match.instance.MatchStartedEvent += OnMatchStarted;
        }

        private void Unsubscribe()
        {
            // Null checks are needed because these objects may be gone by End. Removing handlers
            // that were never added, as when Init never ran, leaves the events unchanged.
            if(MatchContext.BattleViewsNavigator != null)
            {
                MatchContext.BattleViewsNavigator.OnViewAppeared -= OnSpawnPanelShowed;
                MatchContext.BattleViewsNavigator.OnViewDisappeared -= OnSpawnPanelHided;
            }

            if(Game.Match.Match.instance != null)
            {
                Game.Match.Match.instance.MatchStartedEvent -= OnMatchStarted;
            }

            PlayerActor.InstanceChangedEvent -= OnActorChanged;
        }

        private void OnSpawnPanelShowed(GameUI.IBattleView view)
        {
            if(view as GameUI.ISpawnPanel == null)
            {
                return;
            }

            // Showing sets SpawnPanelShowed and clears Hidden and AllMechsAreDead, so exactly one
            // of the three panel flags stays set.
            _panelState |= MatchSpawnPanelState.SpawnPanelShowed;
            _panelState &= ~MatchSpawnPanelState.SpawnPanelHidden;
            _panelState &= ~MatchSpawnPanelState.AllMechsAreDead;

            SetMatchUiState();
        }

        private void OnSpawnPanelHided(GameUI.IBattleView view)
        {
            if(view as GameUI.ISpawnPanel == null)
            {
                return;
            }

            // Mirror of the show case: only SpawnPanelHidden remains among the three panel flags.
            _panelState |= MatchSpawnPanelState.SpawnPanelHidden;
            _panelState &= ~MatchSpawnPanelState.SpawnPanelShowed;
            _panelState &= ~MatchSpawnPanelState.AllMechsAreDead;

            SetMatchUiState();
        }

        private void OnMatchStarted()
        {
            CalculateState(PlayerActor.instance);
        }

        private void OnActorChanged(IActor actor)
        {
            CalculateState(actor);

            // A null actor means the player has no mech in play, so the panel state is checked for
            // the all-dead case.
            if(actor == null)
            {
                CheckAliveMechs();
            }
        }

        private void CheckAliveMechs()
        {
            var newPanelState = _panelState;

            // AllMechsAreDead is set only when no spawn is possible and broken mechs exist.
            // Otherwise the panel flags stay as they were, but a message is still posted.
            if(!SpawnPanelUtilities.CanSpawn() && SpawnPanelUtilities.HasBrokenMechs())
            {
                newPanelState |= MatchSpawnPanelState.AllMechsAreDead;
                newPanelState &= ~MatchSpawnPanelState.SpawnPanelHidden;
                newPanelState &= ~MatchSpawnPanelState.SpawnPanelShowed;
            }

            _panelState = newPanelState;

            SetMatchUiState();
        }

        private void CalculateState(IActor actor)
        {
            // Starts from the current flags, so bits not touched here are kept.
            var newActorState = _actorState;

            if(actor != null)
            {
                newActorState |= MatchActorState.ActorIsAlive;
                newActorState &= ~MatchActorState.ActorIsDead;
            }
            else
            {
                newActorState |= MatchActorState.ActorIsDead;
                newActorState &= ~MatchActorState.ActorIsAlive;
            }

            // MatchNotStarted is set or cleared independently of the alive and dead bits. For
            // example, after Begin and then a match start with an actor present, only ActorIsAlive
            // remains.
            if(Game.Match.Match.instance.matchState == Game.Match.MatchState.NotStarted)
            {
                newActorState |= MatchActorState.MatchNotStarted;
            }
            else
            {
                newActorState &= ~MatchActorState.MatchNotStarted;
            }

            _actorState = newActorState;

            SetMatchUiState();
        }
    }
}
