/*
 * Describes how each trait of an upgrade item is computed. Each serialized Entry pairs a statistic
 * pulled from an EquipmentFullInfo with a way to merge several such numbers into one. FindAll
 * returns every entry with a given id. A caller applies an entry's Extractor to each equipment and
 * passes the resulting array to its Aggregator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using MVCS.View.Mechlings;
using Solvovel.App.Utils;
using Game.Utils;

namespace MVCS.View.Upgrade
{
    public class TraitsSettings : ScriptableObject
    {
        /// <summary>
        /// Picks which number Extractor reads from an equipment.
        /// </summary>
        private enum TraitSource
        {
            ShieldHp, ShieldRegen,
            Damage, ReloadTime,
            EffectChance, EffectDuration, EffectValue
        }
        /// <summary>
        /// Picks how Aggregator merges the extracted numbers.
        /// </summary>
        private enum TraitOperation
        {
            Sum, Min, Max, Avg
        }

        [Serializable]
        public class Entry
        {
            [SerializeField]
            private string _id;
            [SerializeField]
            private string _traitType;
            [SerializeField]
            private TraitSource _source;
            [SerializeField]
            private TraitOperation _operation;

            public string Id { get { return _id; } }
            public string TraitType { get { return _traitType; } }
            /// <summary>
            /// Builds a new delegate on each read from the serialized source. An enum value with no
            /// case yields a delegate that always returns 0.
            /// </summary>
            public Func<EquipmentFullInfo, float> Extractor {
                get {
                    switch (_source)
                    {
                        case TraitSource.ShieldHp:
                            return (e) => e.ShieldHp;
                        case TraitSource.ShieldRegen:
                            return (e) => e.ShieldRegenRate;
                        case TraitSource.Damage:
                            return (e) => e.GetMaxDamage();
                        case TraitSource.ReloadTime:
                            return (e) => e.GetReloadTime();
                        case TraitSource.EffectChance:
                            // Converts the chance fraction to a whole percent, so 0.257 becomes
                            // 25.7 and rounds to 26.
                            return (e) => Mathf.Round(e.EffectChance * 100f);
                        case TraitSource.EffectDuration:
                            return (e) => e.EffectDuration;
                        case TraitSource.EffectValue:
                            return (e) => e.EffectValue;
                        default:
                            return (a) => 0f;
                    }
                }
            }
            /// <summary>
            /// Avg reuses Sum and divides by the count, so values 2, 4 and 9 give 15 / 3 = 5. An
            /// enum value with no case yields 0.
            /// </summary>
            public Func<float[], float> Aggregator {
                get {
                    switch (_operation)
                    {
                        case TraitOperation.Sum:
                            return Sum;
                        case TraitOperation.Min:
                            return Mathf.Min;
                        case TraitOperation.Max:
                            return Mathf.Max;
                        case TraitOperation.Avg:
                            return values => Sum(values) / values.Length;
                        default:
                            return _ => 0f;
                    }
                }
            }

            /// <summary>
            /// Starts from the first element, so the array must hold at least one value. An empty
            /// array fails on values[0].
            /// </summary>
            private static float Sum(float[] values)
            {
                var result = values[0];

                for (int i = 1; i != values.Length; ++i)
                    result += values[i];

                return result;
            }
        }

        [SerializeField]
        private Entry[] _entries;

        /// <summary>
        /// Array.FindAll returns every entry whose id matches, including duplicates, and an empty
        /// array when none match.
        /// </summary>
        public IEnumerable<Entry> FindAll(string id) {
            return Array.FindAll(_entries, e => e.Id == id);
        }
    }
}
