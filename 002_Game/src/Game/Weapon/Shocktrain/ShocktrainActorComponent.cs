/*
 * Connects one weapon slot to the actor's network events. Outgoing traces are serialized and sent
 * under the slot index, and incoming payloads are deserialized and queued in arrival order. The
 * weapon polls HasNextTrace and GetTrace to consume one trace per shot. Release unregisters the
 * handler and drops any queued traces.
 */
using System.Collections.Generic;
using Game.ActorTools;
using Game.Common;
using Game.Weapon.BounceWeapon;
using UnityEngine;

namespace Game.Weapon.Shocktrain
{
    public class ShocktrainActorComponent : IShocktrainActorComponent
    {
        private readonly Game.Actor.IActorEventsController _eventsController;
        private readonly Queue<ShocktrainTrace> _traces;
        private readonly int _weaponNetworkIndex;

        public ShocktrainActorComponent(BaseCombatActor actor, int weaponId)
        {
            _traces = new Queue<ShocktrainTrace>();
            _weaponNetworkIndex = weaponId;
            _eventsController = Common.Iface.FindIface<Game.Actor.IActorEventsController>(actor.gameObject);
            // Without an events controller, traces are neither received nor sent; SendTrace's
            // null-conditional call then does nothing.
            if (_eventsController != null)
            {
                _eventsController.AddEvent(_weaponNetworkIndex, ApplyTrace, null, false);
            }
        }

        public void Release()
        {
            // Unity's null check skips unregistering from a controller that has already been
            // destroyed.
            if ((_eventsController as MonoBehaviour) != null)
            {
                _eventsController.RemoveEvent(_weaponNetworkIndex, ApplyTrace, null, null);
            }
            _traces.Clear();
        }

        public void SendTrace(ShocktrainTrace trace)
        {
            var networkTrace = BounceWeaponTraceSerializer.Serialize(trace);
            _eventsController?.ExecuteActorEvent(_weaponNetworkIndex, networkTrace, false);
        }

        private void ApplyTrace(Game.Actor.IActor actor, byte[] netTrace)
        {
            var trace = BounceWeaponTraceSerializer.Deserialize(netTrace);
            // Malformed payloads are dropped, so they never take up a remote shot.
            if (trace == null)
            {
                return;
            }
            _traces.Enqueue(trace);
        }

        public ShocktrainTrace GetTrace()
        {
            // Returns null instead of throwing when the queue is empty.
            return _traces.Count > 0 ? _traces.Dequeue() : null;
        }

        public bool HasNextTrace()
        {
            return _traces.Count > 0;
        }
    }
}
