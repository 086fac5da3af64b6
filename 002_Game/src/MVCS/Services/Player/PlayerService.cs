/*
 * Wraps the static global Player state behind IPlayerService and turns its load and level-up
 * events into injected signals. Properties read, and FestivalInfos also writes, the global fields
 * directly, so values are always current and nothing is cached here. Initialize must run before
 * the signals fire, and Dispose detaches them.
 */
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Festival;
using strange.extensions.signal.impl;
using Zenject;

namespace MVCS.Services.Player
{
    public class PlayerService : IPlayerService, System.IDisposable, IInitializable
    {
        public class Inited : Signal {}
        public class LevelUp : Signal {}

        [Inject] private PlayerService.Inited  _onInitedSignal;
        [Inject] private PlayerService.LevelUp _onLevelUpSignal;

        public PlayerService()
        { }

        public bool IsLoaded
        {
            get { return global::Player.isLoaded; }
        }

        public CustomParamsMessage CustomParams
        {
            get { return global::Player.serverCustomParamsData; }
        }

        public int Level
        {
            get { return global::Player.level; }
        }

        public FullPlayer FullPlayerData
        {
            get { return global::Player.serverPlayerData; }
        }

        public List<FestivalInfoMessage> FestivalInfos
        {
            get {
                return global::Player.FestivalInfos;
            }
            set {
                // Writes straight through to the global Player, so any other reader of
                // Player.FestivalInfos sees the new list.
                global::Player.FestivalInfos = value;
            }
        }

        public void Initialize()
        {
            // Each signal's Dispatch method is attached as the event handler, so raising the event
            // dispatches the signal with no extra code.
            global::Player.playerLoadedEvent += _onInitedSignal.Dispatch;
            global::Player.playerLevelUpEvent += _onLevelUpSignal.Dispatch;
        }

        public void Dispose()
        {
            // The same method groups are removed; delegates compare equal by target and method, so
            // this detaches the handlers added in Initialize.
            global::Player.playerLoadedEvent -= _onInitedSignal.Dispatch;
            global::Player.playerLevelUpEvent -= _onLevelUpSignal.Dispatch;
        }
    }
}
