/*
 * Wraps a parameterless signal so a scene callback can fire it through Dispatch, notifying
 * OnDispatch listeners.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game
{
    public class SignalTrigger: UnityEngine.MonoBehaviour
    {
        public readonly Signal OnDispatch = new Signal();

        public void Dispatch()
        {
            OnDispatch.Dispatch();
        }
    }
}
