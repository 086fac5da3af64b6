/*
 * Converts a bounce trace to and from a flat int array packed as bytes for network events. The
 * layout is the affected-target index followed by one (actor network id, NetDamage targetId) pair
 * per trace entry. Serialize writes -1 for both ids when an entry has no DamageController with a
 * NetDamage, which keeps pair positions aligned. Deserialize resolves each pair back to a local
 * IHitable, drops entries it cannot resolve, and shifts the affected index to match.
 */
using System;
using System.Collections.Generic;
using Game.ActorNetwork;
using Game.Common;
using Game.Damage;
using Game.Weapon.BounceWeapon;
using UnityEngine;

namespace Game.Weapon.Shocktrain
{
    public static class BounceWeaponTraceSerializer
    {
        public static ShocktrainTrace Deserialize(byte[] networkTraceBytes)
        {
            // The payload must hold whole 4-byte ints and at least the leading index; otherwise
            // null is returned, and the receiver treats that as no trace.
            if (networkTraceBytes == null || networkTraceBytes.Length < 4 || networkTraceBytes.Length % 4 != 0)
            {
                return null;
            }

            var ints = new int[networkTraceBytes.Length / 4];
            // BlockCopy reinterprets the raw bytes in host byte order, which is the same way
            // Serialize packed them.
            Buffer.BlockCopy(networkTraceBytes, 0, ints, 0, ints.Length * 4);
            // After the leading index the rest must form pairs, so the int count has to be odd: 7
            // ints give 3 entries, while 6 ints are rejected.
            if ((ints.Length - 1) % 2 != 0)
            {
                return null;
            }

            var afftectedTargetIdx = ints[0]; // affected target
            var traceLength = (ints.Length - 1) / 2;
            var trace = new Queue<IHitable>(traceLength);

            for (var i = 0; i < traceLength; i++)
            {

                var actorInstanceId = ints[i * 2 + 1];
                var actor = ActorNetwork.ActorNetwork.Find(actorInstanceId);
                var baseCombatActor = actor as Game.ActorTools.BaseCombatActor;
                if (baseCombatActor != null)
                {
                    // The match is the first of the actor's child hitables whose NetDamage carries
                    // the sent targetId. NetDamage is looked up on the damage controller's object
                    // first, then on the owner.
                    var hitables = Iface.FindIfacesInChildren<IHitable>(baseCombatActor.gameObject);
                    var searchCompleted = false;
                    foreach (var endTarget in hitables)
                    {
                        var target = (Iface.FindIface<NetDamage>((endTarget.damageController as DamageController).gameObject) ??
                                      Iface.FindIface<NetDamage>(endTarget.owner));
                        var idOfMyTarget = ints[i * 2 + 2];
                        if (target != null && target.targetId == idOfMyTarget)
                        {
                            trace.Enqueue(endTarget);
                            searchCompleted = true;
                            break;
                        }
                    }

                    if (searchCompleted)
                    {
                        continue;
                    }
                }
                // An unresolved entry is not enqueued, so the index is adjusted to keep pointing
                // at the same target. With ints[0] = 2, dropping entry 0 moves it to 1, and
                // dropping entry 2 itself sets -1 (no affected target). The comparison uses the
                // original ints[0] because i counts original positions.
                if (i < ints[0])
                {
                    afftectedTargetIdx--;
                }
                else if (i == ints[0])
                {
                    afftectedTargetIdx = -1;
                }

            }
            return new ShocktrainTrace(trace, afftectedTargetIdx);
        }

        public static byte[] Serialize(ShocktrainTrace trace)
        {
            // One slot holds AffectedTargetNum and two slots hold each entry, so 3 targets give 7
            // ints and 28 bytes.
            var ints = new int[trace.Trace.Count * 2 + 1];
            ints[0] = trace.AffectedTargetNum;
            var index = 1;
            foreach (var target in trace.Trace)
            {
                var targetMyInstanceId = -1;
                var actorInstanceId = -1;

                var damageController = target.damageController as DamageController;
                if (damageController != null)
                {
                    var targetFromActor = damageController.GetComponent<NetDamage>();
                    if (targetFromActor != null)
                    {
                        targetMyInstanceId = targetFromActor.targetId;
                        actorInstanceId = (target.owner as INetActor).id;
                    }
                }

                ints[index++] = actorInstanceId;
                ints[index++] = targetMyInstanceId;
            }
            var result = new byte[ints.Length * 4];
            Buffer.BlockCopy(ints, 0, result, 0, result.Length);
            return result;
        }
    }
}
