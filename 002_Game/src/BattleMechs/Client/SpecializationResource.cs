using System;

using BattleMechs.Client.Message;

using UnityEngine;

namespace BattleMechs.Client {
    public class SpecializationResource : AbstractResource {
        public SpecializationResource() : base("specialization") {}

        /// <summary>
        /// Posts the spec type id and passes on the id from the server reply.
        /// </summary>
        public Coroutine Add(string specTypeId, Action<string> action, ErrorCallback onError) {
            return DoPost("add", new BeanWithId(specTypeId), (BeanWithId bean) => action(bean.id), onError);
        }

        public Coroutine Freeze(string specId, Action action, ErrorCallback onError) {
            return DoPost("freeze", new BeanWithId(specId), action, onError);
        }

        public Coroutine Activate(string specId, Action action, ErrorCallback onError) {
            return DoPost("activate", new BeanWithId(specId), action, onError);
        }

        /// <summary>
        /// Reads the available specialization types.
        /// </summary>
        public Coroutine Types(Action<Collection<TypeMessage>> action, ErrorCallback onError) {
            return DoGet("types", action, onError);
        }
    }
}
