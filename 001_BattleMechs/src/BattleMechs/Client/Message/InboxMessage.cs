/*
 * Models an inbox entry and looks up its string parameters. Parameters arrive in one of two forms.
 * One is parameters, a StringToString list that protobuf carries and XML writes as params/entry,
 * which MessagePack skips. The other is Params, a dictionary that XML ignores and that has no
 * protobuf number. GetParams picks one form, caches a lookup, and both GetParameter overloads read
 * through it.
 */
using MessagePack;
using ProtoBuf;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType("inboxMessage")]
    [MessagePackObject(keyAsPropertyName: true)]
    public class InboxMessage : AbstractMessage
    {
        [ProtoMember(1)] public string id;
        [ProtoMember(2)] public string type;
        [ProtoMember(3)] public string title;
        [ProtoMember(4)] public string text;
        [ProtoMember(6)] [XmlElement] public Collection<string> additionalButtons;
        [ProtoMember(7)] [XmlArray("params")] [XmlArrayItem("entry")] [IgnoreMember] public List<StringToString> parameters;
        [ProtoMember(8)] [XmlElement] public Collection<IdWithType> equipments;
        [ProtoMember(9)] [XmlElement] public Collection<MechRewardMessage> mechs;

        /// <summary>
        /// Set by the first GetParams call that finds data and never cleared, so later edits to
        /// parameters or a new Params are not seen.
        /// </summary>
        private Dictionary<string, string> _cachedParams = null;
        [XmlIgnore] public Dictionary<string, string> Params = null;

        Dictionary<string, string> GetParams()
        {
            if (_cachedParams != null) return _cachedParams;

            // Params wins over parameters and is cached as the same dictionary, not a copy.
            if (Params != null)
            {
                _cachedParams = Params;
                return _cachedParams;
            }

            // Duplicate keys keep the last value: entries a=1 then a=2 give a=2. If both sources
            // are null, null is returned and nothing is cached, so the next call checks again.
            if (parameters != null)
            {
                _cachedParams = new Dictionary<string, string>(parameters.Count);
                foreach (var c in parameters)
                {
                    _cachedParams[c.key] = c.value;
                }
            }

            return _cachedParams;
        }

        public string GetParameter(string key)
        {
            var prms = GetParams();
            string value;
            // Null covers both cases: no parameters at all, or the key is missing.
            if (prms == null || !prms.TryGetValue(key, out value))
                return null;
            return value;
        }

        public string GetParameter(string key, IEqualityComparer<string> comparer)
        {
            var prms = GetParams();
            if (prms == null) return null;
            // Scans every pair linearly and returns the first key the comparer equates with key;
            // for example, StringComparer.OrdinalIgnoreCase finds a stored "title" for "Title".
            foreach (var kvp in prms)
            {
                if (comparer.Equals(kvp.Key, key))
                    return kvp.Value;
            }

            return null;
        }
    }

    public class ButtonCode
    {
        public const string OK = "OK";
        public const string RENAME = "RENAME";
        public const string GO_FACEBOOK = "GO_FACEBOOK";
        public const string GO_LOBI = "GO_LOBI";
        public const string GO_VK = "GO_VK";
    }

    /// <summary>
    /// These are const, so their values are compiled into each caller; a changed value only takes
    /// effect after the callers are rebuilt.
    /// </summary>
    public class InboxType
    {
        public const string TEXT = "TEXT";
        public const string EVENT_FINISHED = "EVENT_FINISHED";
        public const string PURCHASE_GIFT = "PURCHASE_GIFT";
        public const string NEW_YEAR_GIFT = "NEW_YEAR_GIFT";
        public const string NOTIFICATION = "NOTIFICATION";
        public const string REWARD = "REWARD";
        public const string BIRTH_DAY = "BIRTH_DAY";
        public const string INTERNAL = "INTERNAL";
        public const string RATE_APP = "RATE_APP";
        public const string WELCOME_BONUS = "WELCOME_BONUS";
        public const string YOUTUBE_WELCOME_BONUS = "YOUTUBE_WELCOME_BONUS";
        public const string INVITEE_REWARD = "INVITEE_REWARD";
        public const string JOIN_BY_POST_REWARD = "JOIN_BY_POST_REWARD";
        public const string FESTIVAL = "FESTIVAL";
        public const string REWARD_FOR_OFFLINE = "REWARD_FOR_OFFLINE";
        public const string WORKSHOP = "WORKSHOP";
        public const string PURCHASE = "PURCHASE";
        public const string GENERIC_COMPENSATION = "GENERIC_COMPENSATION";
    }
}
