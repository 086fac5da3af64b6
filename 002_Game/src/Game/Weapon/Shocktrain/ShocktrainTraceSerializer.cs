/*
 * Converts a shocktrain hit trace to and from bytes that hold a flat int array: a shot id followed
 * by pairs of owner actor id and target id. Serialize writes the pairs in queue order. Deserialize
 * looks up each owner in ActorNetwork and enqueues every IHitable under it whose NetDamage
 * targetId matches the pair's second value.
 */
using Game.Common;
using System;
using System.Collections.Generic;
using Game.ActorNetwork;
using UnityEngine;

namespace Game.Weapon.Shocktrain
{
    public static class ShocktrainTraceSerializer
    {
        public static ShocktrainTrace Deserialize(byte[] networkTraceBytes)
        {
            // Trailing bytes that do not fill a whole int are ignored; for example, 10 bytes give
            // 2 ints.
            int[] networkTrace = new int[networkTraceBytes.Length / 4];
            Buffer.BlockCopy(networkTraceBytes, 0, networkTrace, 0, networkTrace.Length * 4);

            // Empty input gives an empty trace with a shot id of -1.
            if (networkTrace.Length == 0)
                return new ShocktrainTrace(new Queue<Damage.IHitable>(), -1);

            int shotId = networkTrace[0];
            Queue<Damage.IHitable> resultQueue = new Queue<Damage.IHitable>((networkTrace.Length - 1) / 2);

            // The condition i + 1 < Length only reads complete pairs, so a lone trailing int is
            // skipped.
            for (int i = 1; i + 1 < networkTrace.Length; i += 2)
            {
                INetActor rivalCombatActor = ActorNetwork.ActorNetwork.Find(networkTrace[i]);
                Game.ActorTools.BaseCombatActor rival = rivalCombatActor as ActorTools.BaseCombatActor;
                if (rival == null)
                    continue;
                
                Game.Damage.IHitable[] ifaceDamageControllers = Iface.FindIfacesInChildren<Game.Damage.IHitable>(rival.gameObject);
                foreach (Damage.IHitable ifaceDamageController in ifaceDamageControllers)
                {
                    // Looks for NetDamage on the damage controller's object first, then falls back
                    // to the owner.
                    NetDamage rivalDamage = Iface.FindIface<NetDamage>(((ifaceDamageController.damageController as Damage.DamageController).gameObject)) ?? Iface.FindIface<NetDamage>(ifaceDamageController.owner);
                    if (rivalDamage != null && rivalDamage.targetId == networkTrace[i + 1])
                        resultQueue.Enqueue(ifaceDamageController);
                }
            }

            return new ShocktrainTrace(resultQueue, shotId);
        }

        public static byte[] Serialize(ShocktrainTrace trace, int shotId)
        {
            // Example: 3 hits need 1 + 3 * 2 = 7 ints, which is 28 bytes.
            int[] resultingArray = new int[1 + trace.TraceQueue.Count * 2];

            resultingArray[0] = shotId;
            int i = 1;
            foreach (Damage.IHitable ifaceDamageController in trace.TraceQueue)
            {
                // Hits without a DamageController or NetDamage are still written, as a pair of -1
                // values, so the pair layout stays aligned.
                int entityId = -1;
                int ownerId = -1;
                
                Damage.DamageController rivalDamageController = ifaceDamageController.damageController as Damage.DamageController;
                if (rivalDamageController != null)
                {
                    NetDamage netDamage = rivalDamageController.GetComponent<NetDamage>();
                    if (netDamage != null)
                    {
                        entityId = (int) netDamage.targetId;
                        ownerId = (int)(ifaceDamageController.owner as INetActor).id;
                    }
                }
                resultingArray[i++] = ownerId;
                resultingArray[i++] = entityId;
            }

            byte[] resultingInBytes = new byte[resultingArray.Length * 4];
            Buffer.BlockCopy(resultingArray, 0, resultingInBytes, 0, resultingInBytes.Length);
            return resultingInBytes;
        }
    }
}
