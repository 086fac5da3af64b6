/*
 * Holds one shot's bounce chain as a queue consumed front to back, plus which entry is the
 * affected target. The affected target is resolved once at construction, so later dequeues do not
 * change which hitable IsAffectedTarget matches.
 */
using System.Collections.Generic;
using System.Linq;
using Game.Common;
using Game.Damage;
using UnityEngine;

namespace Game.Weapon.Shocktrain
{
    public class ShocktrainTrace
    {
        public readonly Queue<IHitable> Trace;
        public readonly int AffectedTargetNum;
        private readonly IHitable _affectedTarget;

        public ShocktrainTrace(Queue<IHitable> trace, int affectedTargetNum)
        {
            Trace = trace;
            AffectedTargetNum = affectedTargetNum;
            // Negative or out-of-range indexes, such as -1, leave no affected target, so
            // IsAffectedTarget returns false for every hitable.
            _affectedTarget = GetElementAt(affectedTargetNum);
        }

        public IHitable TryDequeue()
        {
            return Trace == null || Trace.Count == 0 ? null : Trace.Dequeue();
        }

        /// <summary>
        /// Drops dead entries from the front and returns the owner of the first live one, leaving
        /// that entry queued.
        /// </summary>
        public object DequeueUntilFirstAlive()
        {
            if (Trace == null)
            {
                return null;
            }
            while (Trace.Count > 0)
            {
                var x = Trace.Peek();
                if (IsAlive(x))
                {
                    return x.owner;
                }
                Trace.Dequeue();
            }
            return null;
        }

        public bool IsAffectedTarget(IHitable hitable)
        {
            return hitable != null && hitable == _affectedTarget;
        }

        private IHitable GetElementAt(int targetNum)
        {
            return Trace == null || targetNum < 0 || targetNum >= Trace.Count ? null : Trace.ElementAt(targetNum);
        }

        private static bool IsAlive(IHitable hitable)
        {
            // Hitables that are not MonoBehaviours count as dead; for the rest, the owner's actor
            // must be a live Unity object with a root.
            if (!(hitable is MonoBehaviour))
            {
                return false;
            }
            var actor = Iface.FindIface<Game.Actor.IActor>(hitable.owner);
            return (actor as Object) != null && actor.root != null;
        }
    }
}
