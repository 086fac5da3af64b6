/*
 * Keeps the server balance in sync and answers lookups from it, but only while the player's server
 * custom params enable it. Once the player is loaded, a request scheduled through
 * ScheduleGetActualBalance asks the server for the latest Default balance. Before a match,
 * GetBalanceForMatch switches the type by game mode. It then loads the room's config version from
 * memory, the disk cache or the server. Completed loads and failures post the same
 * ServerBalanceChangedMail. Complex ids join type id, level and rank with '#'.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Matchmaking2;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.balance;
using Game.Mail;
using RestClient;
using Scripts.Utils;

namespace Game.Core.Balance
{
    public class ServerBalanceService : Service
    {
        private bool _sheduledActualizeRequest;

        private readonly ServerBalanceDataSource _currentBalance =
            new ServerBalanceDataSource(ServerBalanceResource.BalanceType.Default);

        private readonly ServerBalanceChangedMail _balanceChangedMail = new ServerBalanceChangedMail();

        public bool IsServiceEnabled
        {
            get
            {
                return Player.serverCustomParamsData != null && Player.serverCustomParamsData.ServerBalanceDataEnabled;
            }
        }

        public bool IsActual
        {
            // A disabled service counts as actual, so callers do not wait on it.
            get { return !IsServiceEnabled || _currentBalance != null && _currentBalance.IsActual; }
        }

        public string Version
        {
            get { return _currentBalance != null ? _currentBalance.Version : "null"; }
        }

        public string ShortVersion
        {
            get { return _currentBalance != null ? _currentBalance.ShortVersion : "null"; }
        }

        public override void Begin()
        {
            Player.playerLoadedEvent += OnPlayerLoaded;

            // Covers a player who was already loaded before Begin subscribed to the event.
            if (Player.isLoaded)
            {
                OnPlayerLoaded();
            }
        }


        public override void End()
        {
            Player.playerLoadedEvent -= OnPlayerLoaded;
        }

        public void ScheduleGetActualBalance()
        {
            _sheduledActualizeRequest = true;

            // If the player is not loaded yet, the flag stays set and OnPlayerLoaded handles it
            // when the event fires.
            if (Player.isLoaded)
            {
                OnPlayerLoaded();
            }
        }

        public Holder GetBalanceForMatch(GameRoomInfo gameRoomInfo, Action onSuccess, ErrorCallback onError, Action onNoNeedToUpdate)
        {
            // Training rooms use balance type 1 and all other game types use type 0. Changing the
            // type resets loaded data through the BalanceType setter.
            ServerBalanceResource.BalanceType balanceType = (ServerBalanceResource.BalanceType)(gameRoomInfo.GameType == GameType.Training ? 1 : 0);
            _currentBalance.BalanceType = balanceType;
            // Returns null when no request was needed and onNoNeedToUpdate has already run;
            // otherwise returns the holder of the pending request.
            return GetBalanceByVersion(gameRoomInfo.GameConfigVersionId, onSuccess, onError, onNoNeedToUpdate);
        }


        public MechBalance GetMechData(string typeId, int level, int rank)
        {
            return IsServiceEnabled ? _currentBalance.GetMechData(typeId, level, rank) : null;
        }

        public EquipBalance GetEquipData(string typeId, int level, int rank)
        {
            return IsServiceEnabled ? _currentBalance.GetEquipData(typeId, level, rank) : null;
        }
        
        public ModuleBalance GetModuleData(string typeId, int level, int rank)
        {
            return IsServiceEnabled ? _currentBalance.GetModuleData(typeId, level, rank) : null;
        }

        public List<MechBalance> GetMechDataByPredicate(Predicate<MechBalance> condition)
        {
            return IsServiceEnabled ? _currentBalance.GetMechDataByPredicate(condition) : null;
        }

        public List<EquipBalance> GetEquipDataByPredicate(Predicate<EquipBalance> condition)
        {
            return IsServiceEnabled ? _currentBalance.GetEquipDataByPredicate(condition) : null;
        }

        /// <summary>
        /// Missing or non-numeric parts become 1: "mech#3#2" gives mech, 3, 2; "mech" gives 1, 1;
        /// "mech#x#2" gives 1, 2. The reset inside each branch is needed because a failed TryParse
        /// writes 0.
        /// </summary>
        public static void ParseComplexId(string mechId, out string classId, out int level, out int rank)
        {
            level = 1;
            rank = 1;

            string[] splitId = mechId.Split(new[] {'#'});
            classId = splitId[0];
            if (splitId.Length >= 2 && !int.TryParse(splitId[1], out level))
            {
                level = 1;
            }

            if (splitId.Length >= 3 && !int.TryParse(splitId[2], out rank))
            {
                rank = 1;
            }
        }

        public static string ConstructComplexId(string typeId, int level, int rank)
        {
            // Levels and ranks below 1 are written as 1, so ("mech", 0, 5) gives "mech#1#5", which
            // ParseComplexId reads back as 1 and 5.
            return String.Format("{0}#{1}#{2}", typeId, level >= 1 ? level : 1, rank >= 1 ? rank : 1);
        }


        private void OnPlayerLoaded()
        {
            // Forcing Default here drops data loaded for another type, such as a training balance.
            _currentBalance.BalanceType = ServerBalanceResource.BalanceType.Default;
            if (!IsServiceEnabled)
            {
                _currentBalance.Reset();
            }
            else if (_sheduledActualizeRequest)
            {
                GetActualBalance();   
            }
            // Cleared on every call, so a request scheduled while the service is disabled is
            // dropped, not kept for later.
            _sheduledActualizeRequest = false;
        }

        private void GetActualBalance()
        {
            // Marked not actual while the request is in flight.
            _currentBalance.IsActual = false;
            // Sends the in-memory version, or the cached one when nothing is loaded. The error
            // handler takes NOT_MODIFIED to mean that this version is current.
            BattleMechs.Client.RestApiClient.ServerBalanceResource.GetActual(_currentBalance.BalanceType,
                _currentBalance.HasBalance ? _currentBalance.Version : _currentBalance.CachedVersion,
                (messageResponse) =>
                {
                    _currentBalance.IsActual = true;
                    // IsActual is set even if UpdateData rejects the message, but the IsActual
                    // getter still reports false while no version is loaded.
                    if (_currentBalance.UpdateData(messageResponse))
                    {
                        MailMessenger.AddMessageToInbox(_balanceChangedMail);
                    }
                },
                (status, code, msg) =>
                {
                    // With nothing in memory the cache is loaded instead. If that load fails,
                    // IsActual stays false and no mail is posted.
                    if (code == ResponseError.NOT_MODIFIED)
                    {
                        if (_currentBalance.HasBalance)
                        {
                            _currentBalance.IsActual = true;
                            MailMessenger.AddMessageToInbox(_balanceChangedMail);
                        }
                        else if (_currentBalance.LoadFromCache())
                        {
                            _currentBalance.IsActual = true;
                            MailMessenger.AddMessageToInbox(_balanceChangedMail);
                        }
                    }
                    else
                    {
                        OnErrorMessage(status,code,msg);
                    }
                });
        }

        private Holder GetBalanceByVersion(string version, Action onSuccess, ErrorCallback onError, Action onNoNeedToUpdate)
        {
            // A loaded balance of another version is not swapped for the cached one; that case
            // goes straight to the server request.
            if (_currentBalance.HasBalance)
            {
                if (_currentBalance.Version == version)
                {
                    onNoNeedToUpdate.SafeInvoke();
                    return null;
                }
            }
            else
            {
                // тут мы спрашиваем(через LoadFromCache) кэш только если версию совпали с версией в кэше (CachedVersion)
                // иначе — запросом версии с сервера
                if (_currentBalance.CachedVersion == version && _currentBalance.LoadFromCache())
                {
                    MailMessenger.AddMessageToInbox(_balanceChangedMail);
                    onNoNeedToUpdate.SafeInvoke();
                    return null;
                }
            }

            // IsActual stays false until the response arrives.
            _currentBalance.IsActual = false;
            // Both callbacks deliver through this holder with SafeDeliver, and the caller receives
            // the holder to track the request.
            Holder outerHolder = new SimpleHolder();
            BattleMechs.Client.RestApiClient.ServerBalanceResource.GetVersion(_currentBalance.BalanceType, version,
                (messageResponse) =>
                {
                    outerHolder.SafeDeliver(() =>
                    {
                        _currentBalance.IsActual = true;
                        if (_currentBalance.UpdateData(messageResponse))
                        {
                            MailMessenger.AddMessageToInbox(_balanceChangedMail);
                        }

                        onSuccess.SafeInvoke();
                    });
                },
                (status, code, msg) =>
                {
                    outerHolder.SafeDeliver(() =>
                    {
                        OnErrorMessage(status, code, msg);
                        onError.SafeInvoke(status, code, msg);
                    });
                });
            return outerHolder;
        }

        private void OnErrorMessage(int errCode, ResponseError ex, ErrorMessage emsg)
        {
            // Reports the error code to analytics and still posts the mail, so listeners waiting
            // for a balance also hear about failures.
            AnalyticsUtils.TrackBalanceLoadFailed(ex.ToString());
            MailMessenger.AddMessageToInbox(_balanceChangedMail);
        }
    }
}
