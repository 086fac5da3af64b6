/*
 * Abstract base for components that hold an ability back. Each subclass sets IsBlocked from some
 * actor condition, and the setter raises IsBlockedChanged only when the value flips. Init stores
 * the ability, and subclasses read it in their own Init before Activate and Deactivate start and
 * stop their checks.
 */
using System;
using UnityEngine;
using Game.Actor;
using Game.Common;
using Game.Abilities.View;
using Scripts.Utils;

namespace Game.Abilities.Blockers
{
    public abstract class Blocker : MonoBehaviour
    {
        protected NetworkAbilityCustomizable _ability;
        
        
        public event Action<bool> IsBlockedChanged;
        private bool _isBlocked;
        public bool IsBlocked
        {
            get
            {
                return _isBlocked;
            }
            protected set
            {
                // Equal values return early, so repeated writes from per-frame checks raise no
                // event.
                if (_isBlocked == value)
                {
                    return;
                }
                
                _isBlocked = value;
                
                IsBlockedChanged.SafeInvoke(_isBlocked);
            }
        }

        public virtual void Init(NetworkAbilityCustomizable ability)
        {
            this._ability = ability;
        }
        

        public abstract void Activate();

        public abstract void Deactivate();
    }
}
