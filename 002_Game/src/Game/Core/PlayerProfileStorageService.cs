/*
 * Caches player profiles fetched by GetPlayersInfoRequest and answers lookups either at once from
 * the cache or after a server request. A lookup is served from the cache only when every requested
 * id is present. Otherwise a request is started, and its result is added to the cache and passed
 * to the caller's callback unless the returned holder was released. Pending requests stay in a map
 * with their callback and holder until the response arrives. Once the cache is older than
 * cacheLifeTime, the next lookup re-requests all cached ids and empties the cache, and some clan
 * notifications force that refresh early. Begin must run before any lookup, and End stops pending
 * requests and unsubscribes.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client;
using Game.Mail;
using BattleMechs.Client.Api.V1;

namespace Game.Core
{
    public class PlayerProfileStorageService : Controller, IMailSubscriber<ClanNotificationReceived>, IMailSubscriber<LocalClanMailMessage>
    {
        /// <summary>
        /// The holder is null when the profiles came straight from the cache. On the cache path the
        /// profiles follow the order of the requested ids; on the request path they follow the
        /// order of the response.
        /// </summary>
        public delegate void OnSuccessCallback(Holder holder, List<PlayerProfile> profiles);
        /// <summary>
        /// Measured in whole seconds, matching the differences of GetUnixTime values.
        /// </summary>
        public const long cacheLifeTime = 60; //60 seconds
        private Dictionary<string, PlayerProfile> _cache;
        private long _cacheUpdateTime;
        /// <summary>
        /// Maps each in-flight request to the callback and holder used when it completes;
        /// OnPlayerProfilesReceived removes the entry.
        /// </summary>
        private Dictionary<GetPlayersInfoRequest, Data> _requests;

        public PlayerProfileStorageService()
        {
        }

        public override void Begin()
        {
            _cache = new Dictionary<string, PlayerProfile>();
            _cacheUpdateTime = GetUnixTime();
            _requests = new Dictionary<GetPlayersInfoRequest, Data>();
            MailMessenger.Subscribe<ClanNotificationReceived>(this);
            MailMessenger.Subscribe<LocalClanMailMessage>(this);
        }

        public override void End()
        {
            _cache = null;
            _cacheUpdateTime = 0;
            // Pending requests are stopped through a copy of the key list rather than by
            // enumerating the dictionary itself.
            var requests = new List<GetPlayersInfoRequest>(_requests.Keys);
            for (int i = 0; i < requests.Count; i++)
            {
                requests[i].Stop();
            }
            _requests = null;
            MailMessenger.Unsubscribe<ClanNotificationReceived>(this);
            MailMessenger.Unsubscribe<LocalClanMailMessage>(this);
        }

        public Holder GetPlayerProfile(string playerID, OnSuccessCallback onSuccess)
        {
            var ids = new List<string>();
            ids.Add(playerID);
            return GetPlayerProfiles(ids, onSuccess);
        }

        public Holder GetPlayerProfiles(List<string> playerIDs, OnSuccessCallback onSuccess)
        {
            Holder holder = null;
            // Example: with an update time of 1000 and a current time of 1061, 61 > 60 and the
            // cache is expired; at exactly 60 seconds it still counts as fresh. An empty cache is
            // never refreshed because it has nothing to re-request.
            var isChacheExpired = (GetUnixTime() - _cacheUpdateTime) > cacheLifeTime;
            if (isChacheExpired && _cache.Count > 0)
            {
                // UpdateCache empties the cache, so the lookup below misses and a new request for
                // these ids follows.
                UpdateCache();
            }
            List<PlayerProfile> profiles;
            if (GetPlayerProfilesFromCache(playerIDs, out profiles))
            {
                // On a hit the callback runs synchronously, before this method returns, with a
                // null holder, and the method returns null.
                onSuccess(null, profiles);
            }
            else
            {
                // Copying the id list keeps later changes to the caller's list out of the request.
                holder = CreateRequest(new List<string>(playerIDs), onSuccess);
            }
            return holder;
        }

        void OnPlayerProfilesReceived(GetPlayersInfoRequest sender)
        {
            // The entry is removed before the callback runs, so End will not stop this finished
            // request.
            var requestData = _requests[sender];
            _requests.Remove(sender);
            var profiles = sender.Response.Players;
            // A missing player list is treated as empty, so both the cache update and the callback
            // get a list.
            if (profiles == null)
                profiles = new List<PlayerProfile>();
            AddProfilesToCache(profiles);
            var callback = requestData.onSuccess;
            var holder = requestData.holder;
            // For a released holder the profiles are still cached, but the callback is skipped.
            if (!holder.IsReleased)
            {
                callback(holder, profiles);
            }
        }

        /// <summary>
        /// The request is registered in _requests before Start, so the entry is already there if
        /// the response handler runs.
        /// </summary>
        Holder CreateRequest(List<string> playerIDs, OnSuccessCallback onSuccess)
        {
            var holder = new SimpleHolder();
            var request = new GetPlayersInfoRequest(playerIDs, OnPlayerProfilesReceived);
            _requests.Add(request, new Data { onSuccess = onSuccess, holder = holder });
            request.Start();
            return holder;
        }

        /// <summary>
        /// Whole seconds since the Unix epoch in UTC; the fractional part is truncated.
        /// </summary>
        long GetUnixTime()
        {
            var timeSpan = (DateTime.UtcNow - new DateTime(1970, 1, 1));
            return (long)timeSpan.TotalSeconds;
        }

        /// <summary>
        /// The first missing id makes this return false with a null list, so a partial hit counts
        /// as a full miss. An empty id list returns true with an empty list.
        /// </summary>
        bool GetPlayerProfilesFromCache(List<string> playerIDs, out List<PlayerProfile> profiles)
        {
            profiles = new List<PlayerProfile>();
            for (int i = 0; i < playerIDs.Count; i++)
            {
                PlayerProfile profile = null;
                if (!_cache.TryGetValue(playerIDs[i], out profile))
                {
                    profiles = null;
                    return false;
                }
                profiles.Add(profile);
            }
            return true;
        }

        /// <summary>
        /// Re-requests every cached id in a single request. The cache is cleared at once and is
        /// refilled only when the response reaches AddProfilesToCache. The returned holder is not
        /// kept.
        /// </summary>
        void UpdateCache()
        {
            var playerIDs = new List<string>(_cache.Keys);
            CreateRequest(playerIDs, (holder, profiles) =>
            {
                AddProfilesToCache(profiles);
            });
            _cache.Clear();
            // The new lifetime window starts now, not when the refresh response arrives.
            _cacheUpdateTime = GetUnixTime();
        }

        /// <summary>
        /// Profiles are keyed by Player.Id, so a profile for an id already cached replaces the
        /// older one.
        /// </summary>
        void AddProfilesToCache(List<PlayerProfile> profiles)
        {
            for (int i = 0; i < profiles.Count; i++)
            {
                _cache[profiles[i].Player.Id] = profiles[i];
            }
        }

        /// <summary>
        /// Only these five clan changes invalidate the cache. Zeroing the update time makes the
        /// next lookup see the cache as expired, because the current time minus 0 is far above 60.
        /// Other notification types are ignored.
        /// </summary>
        private void OnClanMailReceived(NotificationType notificationType)
        {
            switch (notificationType)
            {
                case NotificationType.CLAN_AURA_CHANGED:
                case NotificationType.CLAN_RANK_CHANGED:
                case NotificationType.CLAN_ROLE_CHANGED:
                case NotificationType.CLAN_MEMBER_BANNED:
                case NotificationType.CLAN_MEMBER_KICKED:
                    _cacheUpdateTime = 0;
                    break;
            }
        }

        public void MailReceived(LocalClanMailMessage message)
        {
            OnClanMailReceived(message.NotificationType);
        }

        public void MailReceived(ClanNotificationReceived message)
        {
            OnClanMailReceived(message.NotificationType);
        }


        /// <summary>
        /// The caller's callback and holder for one pending request.
        /// </summary>
        struct Data
        {
            public OnSuccessCallback onSuccess;
            public Holder holder;
        }
    }
}
