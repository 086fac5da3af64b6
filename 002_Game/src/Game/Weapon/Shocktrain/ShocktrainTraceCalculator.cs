/*
 * Builds the ordered list of targets for a chain attack that starts at one hit object and bounces
 * between members of that object's team. CalculateTrace gathers the team into a shared
 * TraceConfig, records the first hit, then repeatedly asks CalculateNextBounce for the next
 * reachable teammate of the current actor. CalculateNextBounce rescores and sorts the team with
 * CalculateRange, then takes the first in-range candidate whose line of sight CanHitActor
 * confirms. Each accepted hit goes through AddHitableToTrace, including shields met along the way.
 * That method appends to the queue and either raises the enemy's hit count or removes it from the
 * candidates.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Game.Actor;
using Game.ActorTools;
using Game.Common;
using Game.Core;
using Game.Damage;
using Game.Team;
using UnityEngine;

namespace Game.Weapon.Shocktrain
{
    public static class ShocktrainTraceCalculator
    {
        /// <summary>
        /// Mutable state shared by every step of one trace calculation; BounceCount and EnemyTeam
        /// change while the bounce loop runs.
        /// </summary>
        private class TraceConfig
        {
            public Queue<IHitable> Trace;
            public List<EnemyProperties> EnemyTeam;
            public float MaxSqrDistance;
            public bool TargetMustBeUniq;
            public int BounceCount;
            public bool ShieldIsBounceTarget;
            public bool IgnoreShieldsOfOwnerAfterTowerHit;
            public bool IgnoreStealth;
            public bool IgnoreOwnerAfterShield;
            public int CollisionMask;
            /// <summary>
            /// Raycast buffer created once per trace and reused for every line-of-sight check.
            /// </summary>
            public RaycastHit[] RaycastHitBuffer;
        }

        /// <summary>
        /// Scoring data for one candidate, recomputed from the current actor's position on each
        /// bounce.
        /// </summary>
        private class EnemyProperties
        {
            public BaseCombatActor Actor;

            /// <summary>
            /// One minus squared distance over squared maximum range, so closer candidates score
            /// higher.
            /// </summary>
            public float PercentOfMaxSrqDistance;
            public int HitCount;
            public bool InRange;

            readonly float _weightCoeff;

            public EnemyProperties(BaseCombatActor actor, float weightCoeff)
            {
                Actor = actor;
                _weightCoeff = weightCoeff;
                HitCount = 0;
            }

            /// <summary>
            /// Divides the distance score by the coefficient raised to this candidate's hit count.
            /// With coefficient 2, a candidate scoring 0.75 that was hit once weighs 0.375, so a
            /// coefficient above 1 favours fresh targets and one below 1 favours repeated ones.
            /// </summary>
            private float GetEnemyWeight()
            {
                return PercentOfMaxSrqDistance/Mathf.Pow(_weightCoeff, HitCount);
            }

            /// <summary>
            /// Compares b with a so that List.Sort orders candidates from highest weight to lowest.
            /// </summary>
            public static int EnemyComparer(EnemyProperties a, EnemyProperties b)
            {
                return b.GetEnemyWeight().CompareTo(a.GetEnemyWeight());
            }
        }

        /// <summary>
        /// Returns hitables in the order the chain strikes them. The queue is empty when there is
        /// no start object or when it shares the shooter's layer; otherwise the first hit is always
        /// enqueued and at most maxBounceCount bounces follow.
        /// </summary>
        public static Queue<IHitable> CalculateTrace(int collisionMask, IHitable hitable, int maxBounceCount,
                                                     float maxDistance,
                                                     bool uniqTarget,
                                                     bool shieldIsBounceTarget,
                                                     bool ignoreShieldsOfOwnerAfterTowerHit,
                                                     bool ignoreOwnerAfterShield,
                                                     float weightCoeff,
                                                     bool ignoreStealth,
                                                     IActor shooter)
        {
            // Stays 0 when the shooter is not a BaseCombatActor, so a start actor on layer 0 then
            // also yields an empty trace.
            var layer = 0;
            var combatShooter = shooter as BaseCombatActor;
            if (combatShooter != null)
            {
                layer = combatShooter.gameObject.layer;
            }
            
            if (hitable == null)
            {
                return new Queue<IHitable>(0);
            }

            var startActor = hitable.owner as BaseCombatActor;
            if (layer == startActor.gameObject.layer)
            {
                return new Queue<IHitable>(0);
            }

            // A zero coefficient would make the weight divide by a power of zero, so the smallest
            // positive float replaces it.
            if (Mathf.Abs(weightCoeff) < Single.Epsilon)
            {
                weightCoeff = Single.Epsilon;
            }
            
            // Used below to decide whether the start actor is tracked when targets must be unique.
            bool isShield = hitable.damageController.IsShield;

            System.Collections.ObjectModel.ReadOnlyCollection<ITeamMember> team = startActor.Team.Members;
            TraceConfig config = new TraceConfig
                {
                    MaxSqrDistance = maxDistance*maxDistance,
                    TargetMustBeUniq = uniqTarget,
                    ShieldIsBounceTarget = shieldIsBounceTarget,
                    IgnoreShieldsOfOwnerAfterTowerHit = ignoreShieldsOfOwnerAfterTowerHit,
                    Trace = new Queue<IHitable>(maxBounceCount),
                    EnemyTeam = new List<EnemyProperties>(team.Count),
                    IgnoreStealth = ignoreStealth,
                    IgnoreOwnerAfterShield = ignoreOwnerAfterShield,
                    CollisionMask = collisionMask,
                    RaycastHitBuffer = new RaycastHit[10],
                };

            EnemyProperties startEnemy = null;
            for (int i = 0; i < team.Count; i++)
            {
                BaseCombatActor member = team[i] as BaseCombatActor;
                if (member == null)
                {
                    continue;
                }

                bool isStartActor = false;
                // The start actor is skipped when targets must be unique and the first hit is not
                // a shield; otherwise it is kept as startEnemy so the first hit updates its entry.
                if (object.ReferenceEquals(startActor, member))
                {
                    bool firstHitMustBeUnique = uniqTarget && !isShield;
                    if (firstHitMustBeUnique)
                    {
                        continue;
                    }
                    isStartActor = true;
                }

                // When IgnoreStealth is set, members the shooter cannot aim at never become
                // candidates.
                if (config.IgnoreStealth && !member.CanBeAimed(shooter))
                {
                    continue;
                }

                EnemyProperties props = new EnemyProperties(member, weightCoeff);
                if (isStartActor)
                {
                    startEnemy = props;
                }

                config.EnemyTeam.Add(props);
            }

            // Records the first hit before any bounce; with unique targets this removes startEnemy
            // from the candidates, otherwise it raises that enemy's hit count.
            AddHitableToTrace(hitable, startEnemy, config, config.IgnoreOwnerAfterShield);

            // With no candidates the trace holds only the first hit and, for a shield, possibly
            // its owner.
            if (config.EnemyTeam.Count > 0)
            {
                // The loop condition rereads BounceCount on each pass, because shields struck
                // during a bounce lower it when ShieldIsBounceTarget is set.
                config.BounceCount = maxBounceCount;
                BaseCombatActor currentActor = startActor;
                for (int i = 0; i < config.BounceCount; i++)
                {
                    EnemyProperties nextActorProperties;
                    // Stops early when no candidate is both in range and in line of sight; the
                    // next bounce is then measured from the chosen actor.
                    if (!CalculateNextBounce(currentActor, out nextActorProperties, config))
                    {
                        break;
                    }
                    currentActor = nextActorProperties.Actor;
                }
            }

            return config.Trace;
        }

        /// <summary>
        /// Returns the highest-weighted in-range candidate that CanHitActor reaches from
        /// currentActor, or false with a null result when none qualifies.
        /// </summary>
        private static bool CalculateNextBounce(BaseCombatActor currentActor, out EnemyProperties nextActor, TraceConfig traceConfig)
        {
            CalculateRange(currentActor.AimPoint, traceConfig);

            // Iterates over a copy because, under unique targeting, hits recorded inside
            // CanHitActor remove entries from EnemyTeam.
            foreach (EnemyProperties enemy in traceConfig.EnemyTeam.ToArray())
            {
                if (!enemy.InRange)
                {
                    continue;
                }

                if (CanHitActor(currentActor, enemy, traceConfig))
                {
                    nextActor = enemy;
                    return true;
                }
            }

            nextActor = null;
            return false;
        }

        /// <summary>
        /// Marks each candidate in or out of range of position and sorts the list by weight. For
        /// example, with maxDistance 10 the squared limit is 100, and a candidate 5 units away
        /// scores 1 - 25/100 = 0.75.
        /// </summary>
        static void CalculateRange(Vector3 position, TraceConfig traceConfig)
        {
            foreach (EnemyProperties enemyProperties in traceConfig.EnemyTeam)
            {
                // A candidate exactly at position, such as the current actor, is excluded and
                // keeps its old score, so the chain never bounces to the actor it starts from.
                if (enemyProperties.Actor.AimPoint == position)
                {
                    enemyProperties.InRange = false;
                    continue;
                }

                float distance = (enemyProperties.Actor.AimPoint - position).sqrMagnitude;
                enemyProperties.InRange = distance <= traceConfig.MaxSqrDistance;
                enemyProperties.PercentOfMaxSrqDistance = 1 - (distance/traceConfig.MaxSqrDistance);
            }

            traceConfig.EnemyTeam.Sort(EnemyProperties.EnemyComparer);
        }

        /// <summary>
        /// Casts from the current actor's aim point to the candidate's and walks the hits from
        /// nearest to farthest. A hit without an IHitable blocks the path and yields false. The
        /// current actor's own shields are skipped or added to the trace, and the walk continues
        /// past them. The first other hitable ends the walk with true, but it is added to the trace
        /// only if it belongs to the candidate.
        /// </summary>
        static bool CanHitActor(BaseCombatActor currentActor, EnemyProperties toActor, TraceConfig traceConfig)
        {
            int hits = 0;
            hits = GameCoreUtils.RaycastNonAlloc(currentActor.AimPoint, toActor.Actor.AimPoint, ref traceConfig.RaycastHitBuffer, traceConfig.CollisionMask, false);
            // sortMap lists buffer indexes ordered by hit distance, so the buffer itself is not
            // reordered.
            int[] sortMap = GameCoreUtils.SortArrayIndexes(hits, (a, b) => traceConfig.RaycastHitBuffer[a].distance.CompareTo(traceConfig.RaycastHitBuffer[b].distance));
            for (int j = 0; j < hits; j++)
            {
                RaycastHit hit = traceConfig.RaycastHitBuffer[sortMap[j]];
                IHitable hitable = Iface.FindIface<IHitable>(hit.collider.gameObject);
                if (hitable == null)
                {
                    break;
                }

                bool isShield = hitable.damageController.IsShield;
                if (object.ReferenceEquals(hitable.owner, currentActor) && isShield)
                {
                    if (traceConfig.IgnoreShieldsOfOwnerAfterTowerHit)
                    {
                        continue;
                    }
                    // The shield is enqueued without re-adding its owner. It is recorded against
                    // toActor, which raises that candidate's hit count or removes it.
                    AddHitableToTrace(hitable, toActor, traceConfig, true);
                }
                else
                {
                    if (object.ReferenceEquals(hitable.owner, toActor.Actor))
                    {
                        AddHitableToTrace(hitable, toActor, traceConfig, traceConfig.IgnoreOwnerAfterShield);
                    }
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Appends hitable and, for a shield, also the owner's hitable unless ignoreOwnerIfShield
        /// is set. A shield lowers the remaining bounce count when ShieldIsBounceTarget is set.
        /// With unique targets enemy leaves the candidate list (nothing is removed for null);
        /// otherwise its hit count, the exponent in its weight divisor, goes up.
        /// </summary>
        private static void AddHitableToTrace(IHitable hitable, EnemyProperties enemy, TraceConfig traceConfig, bool ignoreOwnerIfShield)
        {
            traceConfig.Trace.Enqueue(hitable);

            if (hitable.damageController.IsShield)
            {
                if (!ignoreOwnerIfShield)
                {
                    var ownerHitable = Iface.FindIface<IHitable>(hitable.owner);
                    traceConfig.Trace.Enqueue(ownerHitable);
                }

                if (traceConfig.ShieldIsBounceTarget)
                {
                    traceConfig.BounceCount--;
                }
            }

            if (traceConfig.TargetMustBeUniq)
            {
                traceConfig.EnemyTeam.Remove(enemy);
            }
            else if (enemy != null)
            {
                enemy.HitCount++;
            }
        }
    }
}
