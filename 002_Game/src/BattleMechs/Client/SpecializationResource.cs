/*
 * Wraps the "specialization" server endpoints. Three POST calls each send one id wrapped in a
 * BeanWithId, and one GET lists the types. Every call returns the Holder from DoPost or DoGet, and
 * the result or failure comes back through the callbacks.
 */
using System;

using BattleMechs.Client.Message;
using Game.Core;

using UnityEngine;

namespace BattleMechs.Client {
    public class SpecializationResource : AbstractResource {
        public SpecializationResource() : base("specialization") {}

        public Holder Add(string specTypeId, Action<string> action, ErrorCallback onError) {
            // The server reply is parsed as a BeanWithId, and only its id is handed to the caller.
            return DoPost("add", new BeanWithId(specTypeId), (BeanWithId bean) => action(bean.id), onError);
        }

        public Holder Freeze(string specId, Action action, ErrorCallback onError) {
            return DoPost("freeze", new BeanWithId(specId), action, onError);
        }

        public Holder Activate(string specId, Action action, ErrorCallback onError) {
            return DoPost("activate", new BeanWithId(specId), action, onError);
        }

        public Holder Types(Action<Collection<TypeMessage>> action, ErrorCallback onError) {
            return DoGet("types", action, onError);
        }
    }
}
