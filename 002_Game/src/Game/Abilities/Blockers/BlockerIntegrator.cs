/*
 * Combines a set of Blocker components into one blocked flag for an ability. BlockerExtensions
 * applies Init, subscribe, unsubscribe, Activate and Deactivate across an array, skipping a null
 * array or null entries. BlockerIntegrator holds the serialized array. Its Init wires every
 * blocker to OnClickBlockerChanged and seeds the flag, Activate and Deactivate pass straight
 * through, and Dispose detaches the handler and drops its own listeners. The combined flag is true
 * while any blocker reports blocked.
 */
using System;
using UnityEngine;
using Scripts.Utils;

namespace Game.Abilities.Blockers
{
    public static class BlockerExtensions
    {
        /// <summary>
        /// Returns true at the first non-null blocked entry. A null array, or one with only null or
        /// unblocked entries, gives false.
        /// </summary>
        public static bool IsBlocked(this Blocker[] blockers)
        {
            if (blockers == null)
            {
                return false;
            }

            for (int i = 0; i < blockers.Length; ++i)
            {
                if (blockers[i] != null && blockers[i].IsBlocked)
                {
                    return true;
                }
            }

            return false;
        }
        
        public static void Init(this Blocker[] blockers, NetworkAbilityCustomizable ability)
        {
            if (blockers == null)
            {
                return;
            }

            foreach (var blocker in blockers)
            {
                if (blocker != null)
                {
                    blocker.Init(ability);
                }
            }
        }
        
        /// <summary>
        /// Blockers are initialised before the handler is attached, so anything a blocker raises
        /// during its own Init does not reach the handler.
        /// </summary>
        public static void Init(this Blocker[] blockers,NetworkAbilityCustomizable ability, Action<bool> action)
        {
            Init(blockers, ability);
            Subscribe(blockers, action);
        }
        
        public static void Subscribe(this Blocker[] blockers, Action<bool> action)
        {   
            if (blockers == null)
            {
                return;
            }

            foreach (var blocker in blockers)
            {
                if (blocker != null)
                {
                    blocker.IsBlockedChanged += action;
                }
            }
        }

        public static void Unsubscribe(this Blocker[] blockers, Action<bool> action)
        {
            if (blockers == null)
            {
                return;
            }

            foreach (var blocker in blockers)
            {
                if (blocker != null)
                {
                    blocker.IsBlockedChanged -= action;
                }
            }
        }
        
        public static void Activate(this Blocker[] blockers)
        {
            if (blockers == null)
            {
                return;
            }

            foreach (var blocker in blockers)
            {
                if (blocker != null)
                {
                    blocker.Activate();
                }
            }
        }
        
        public static void Deactivate(this Blocker[] blockers)
        {
            if (blockers == null)
            {
                return;
            }

            foreach (var blocker in blockers)
            {
                if (blocker != null)
                {
                    blocker.Deactivate();
                }
            }
        }
    }
    [Serializable]
    public class BlockerIntegrator
    {
        [SerializeField]
        private Blocker[] _blockers;

        private bool _isBlocked;
        public bool IsBlocked
        {
            get
            {
                return _isBlocked;
            }
            private set
            {
                if (_isBlocked == value)
                {
                    return;
                }
                
                _isBlocked = value;

                IsBlockedChanged.SafeInvoke(_isBlocked);
            }
        }

        public event Action<bool> IsBlockedChanged;

        /// <summary>
        /// The direct call sets IsBlocked from the current state of all blockers. Because the
        /// setter fires only on change and the flag starts false, listeners hear nothing here
        /// unless some blocker is already blocked.
        /// </summary>
        public void Init(NetworkAbilityCustomizable ability)
        {
            BlockerExtensions.Init(_blockers, ability, OnClickBlockerChanged);
            OnClickBlockerChanged(BlockerExtensions.IsBlocked(_blockers));
        }
        
        /// <summary>
        /// The listener is attached before Init so it receives the initial change if one happens.
        /// </summary>
        public void Init(NetworkAbilityCustomizable ability, Action<bool> onBlockedChanged)
        {
            IsBlockedChanged += onBlockedChanged;
            
            Init(ability);
        }

        public void Activate()
        {
            BlockerExtensions.Activate(_blockers);
        }

        public void Deactivate()
        {
            BlockerExtensions.Deactivate(_blockers);
        }

        /// <summary>
        /// Detaches from every blocker and clears IsBlockedChanged, so a later Init is needed to
        /// listen again.
        /// </summary>
        public void Dispose()
        {
            BlockerExtensions.Unsubscribe(_blockers, OnClickBlockerChanged);
            IsBlockedChanged = null;
        }

        /// <summary>
        /// The blocked argument is ignored and all blockers are rescanned, because one blocker
        /// clearing does not lift the block. With A and B both blocked, A reporting false leaves
        /// IsBlocked true until B clears too.
        /// </summary>
        private void OnClickBlockerChanged(bool blocked)
        {
            IsBlocked = BlockerExtensions.IsBlocked(_blockers);
        }
    }
}
