/*
 * Keeps one server balance message for one balance type, both in memory and in a disk cache keyed
 * by the type. UpdateData deserialises a response. When the response's Signature differs from the
 * current version, UpdateData replaces the in-memory balance and writes the response to the cache.
 * LoadFromCache replays the cached bytes through the same UpdateData path. Lookups return null
 * while no balance is loaded or the list they search is missing or empty. Changing BalanceType
 * moves the cache key and drops the in-memory data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using BattleMechs.Client;
using BattleMechs.Client.Message.balance;
using Game.Utils;
using RestClient;
using UnityEngine;

namespace Game.Core.Balance
{
    public class ServerBalanceDataSource
    {
        private ServerBalanceResource.BalanceType _balanceType;
        /// <summary>
        /// Signature of the loaded balance; null until UpdateData accepts a message.
        /// </summary>
        private string _version;

        private BalanceMessage _balance;
        private bool _isActual;

        private const string BalanceSubKey = "ServerBalance";
        /// <summary>
        /// Passed to RawResponse both when writing and when reading cached bytes, so both sides
        /// must use the same value.
        /// </summary>
        private const string BalanceSignature = "BLNC";
        private string _onDiskKey;

        public ServerBalanceDataSource(ServerBalanceResource.BalanceType balanceType)
        {
            SetType(balanceType);
        }

        public ServerBalanceResource.BalanceType BalanceType
        {
            get { return _balanceType; }

            set
            {
                // ReSharper disable once RedundantCheckBeforeAssignment
                if (_balanceType == value)
                {
                    return;
                }

                // SetType runs first so the disk key already points at the new type when the data
                // is dropped.
                SetType(value);
                Reset();
            }
        }

        public bool IsActual
        {
            // Stays false while no version is loaded, even if the flag was set after a response
            // that UpdateData rejected.
            get { return _isActual && !string.IsNullOrEmpty(_version); }
            set { _isActual = value; }
        }

        public string Version
        {
            // Returns the text "null" when nothing is loaded, so callers can compare and log it
            // without a null check.
            get { return _version ?? "null"; }
        }

        public string ShortVersion
        {
            get
            {
                string s = Version;
                // Up to six characters: a longer signature is cut to its first six, while "null"
                // comes back whole.
                return s.Substring(0, Mathf.Min(6,s.Length));
            }
        }

        public bool HasBalance
        {
            get { return _balance != null; }
        }

        public string CachedVersion
        {
            get
            {
                // Reads only the version stored with the cached bytes; no balance is loaded.
                string res = CachedData.GetVersion(_onDiskKey);
                return string.IsNullOrEmpty(res) ? "null" : res;
            }
        }

        public void Reset()
        {
            _version = null;
            _balance = null;
            _isActual = false;
        }

        public MechBalance GetMechData(string typeId, int level, int rank)
        {
            if (!IsMechDataValid())
            {
                return null;
            }

            // First entry matching all three keys, or null when none does.
            MechBalance res = _balance.Data.Mechs.Find(t => t != null &&
                                                            typeId.Equals(t.TypeId) &&
                                                            level.Equals(t.Level) &&
                                                            rank.Equals(t.Rank));
            return res;
        }

        public EquipBalance GetEquipData(string typeId, int level, int rank)
        {
            if (!IsEquipmentDataValid())
            {
                return null;
            }

            EquipBalance res = _balance.Data.Equips.Find(t => t != null &&
                                                              typeId.Equals(t.TypeId) &&
                                                              level.Equals(t.Level) &&
                                                              rank.Equals(t.Rank));
            return res;
        }

        public ModuleBalance GetModuleData(string typeId, int level, int rank)
        {
            if (!IsModuleDataValid())
            {
                return null;
            }

            ModuleBalance res = _balance.Data.Modules.Find(t => t != null &&
                                                                typeId.Equals(t.TypeId) &&
                                                                level.Equals(t.Level) &&
                                                                rank.Equals(t.Rank));
            return res;
        }

        public List<MechBalance> GetMechDataByPredicate(Predicate<MechBalance> condition)
        {
            if (!IsMechDataValid())
            {
                return null;
            }

            // FindAll returns a new list, which is empty when nothing matches; null means the mech
            // list itself is unusable.
            return _balance.Data.Mechs.FindAll(condition);
        }

        public List<EquipBalance> GetEquipDataByPredicate(Predicate<EquipBalance> condition)
        {
            if (!IsEquipmentDataValid())
            {
                return null;
            }

            return _balance.Data.Equips.FindAll(condition);
        }

        public bool UpdateData(RawResponse messageResponse)
        {
            BalanceMessage newBalance = null;
            try
            {
                // A SerializationException leaves newBalance null and is handled like an empty
                // response.
                newBalance = messageResponse.Deserialize<BalanceMessage>();
            }
            catch (SerializationException )
            {
            }
            
            if (newBalance == null)
            {
                // An unusable response also deletes the cached copy for this type.
                CachedData.Clear(_onDiskKey);
                return false;
            }

            // A matching signature, or a message without Data, leaves memory and cache untouched
            // and returns false, so true means the balance really changed.
            if (!newBalance.Signature.Equals(_version) && newBalance.Data != null)
            {
                _balance = newBalance;
                _version = newBalance.Signature;
                SaveToCache(_version, messageResponse);
                return true;
            }

            return false;
        }
        
        public bool LoadFromCache()
        {
            byte[] data = CachedData.LoadBytes(_onDiskKey);
            if (data == null)
            {
                return false;
            }

            using (var stream = new MemoryStream(data))
            {
                try
                {
                    // Cached bytes that fail the signature check raise InvalidDataException, and
                    // the cache is then deleted.
                    var restResponse = new RawResponse(stream, BalanceSignature);
                    // Returns false when the cached signature equals the version already in
                    // memory.
                    return UpdateData(restResponse);
                }
                catch (RestClient.InvalidDataException )
                {
                    CachedData.Clear(_onDiskKey);
                    return false;
                }
            }
        }

        private void SaveToCache(string version, RawResponse messageResponse)
        {
            // A rewrite is skipped when the disk already holds this version, as happens when
            // LoadFromCache feeds cached bytes back through UpdateData.
            string cachedVersion = CachedData.GetVersion(_onDiskKey);
            if (version.Equals(cachedVersion))
            {
                return;
            }

            using (var stream = new MemoryStream())
            {
                messageResponse.Write(stream, BalanceSignature);
                byte[] data = stream.ToArray();
                CachedData.Save(_onDiskKey, version, data);
            }
        }

        private void SetType(ServerBalanceResource.BalanceType balanceType)
        {
            // For example, the Default type gives the key "ServerBalance_Default".
            _onDiskKey = String.Format("{0}_{1}", BalanceSubKey, balanceType);
            _balanceType = balanceType;
        }

        private bool IsBalanceDataValid()
        {
            return _balance != null &&
                   _balance.Data != null;
        }

        private bool IsMechDataValid()
        {
            return IsBalanceDataValid() &&
                   _balance.Data.Mechs != null &&
                   _balance.Data.Mechs.Count > 0;
        }

        private bool IsEquipmentDataValid()
        {
            return IsBalanceDataValid() &&
                   _balance.Data.Equips != null &&
                   _balance.Data.Equips.Count > 0;
        }

        private bool IsModuleDataValid()
        {
            return IsBalanceDataValid() &&
                   _balance.Data.Modules != null &&
                   _balance.Data.Modules.Count > 0;
        }
    }
}
