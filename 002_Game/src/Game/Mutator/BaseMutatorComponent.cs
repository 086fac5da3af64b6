/*
 * Unity component that registers itself with a MutatorsController and asks it to apply or revert
 * this component when Unity enables or disables it. InjectController must run first; until then
 * the controller is null, activation changes are ignored and the mutator list is null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Game.Mutator
{
    public class BaseMutatorComponent : MonoBehaviour
    {
        protected MutatorsController _mutatorsController;

        protected Guid _id;
        protected bool _active;

        protected List<Mutator> _mutators;

        public BaseMutatorComponent()
        {
        }

        protected virtual void Start()
        {
            // If OnEnable ran before InjectController, that change was dropped, so this brings the
            // flag back in line with enabled.
            if (enabled != active) {
                active = enabled;
            }
        }

        void OnEnable()
        {
            active = true;
        }

        void OnDisable()
        {
            active = false;
        }

        private bool active {
            get {
                return _active;
            }

            set {
                // Skipping unchanged values keeps the controller from applying or reverting this
                // component twice in a row.
                if (_mutatorsController == null || _active == value) return;

                _active = value;

                if (_active) {
                    _mutatorsController.ApplyMutatorComponent(this);
                } else {
                    _mutatorsController.RevertMutatorComponent(this);
                }
            }
        }

        public void InjectController(MutatorsController mutatorController)
        {
            _mutatorsController = mutatorController;
            // Each call makes a fresh id and an empty list before registering.
            _id = Guid.NewGuid();
            _mutators = new List<Mutator>();
            
            _mutatorsController.AddMutatorComponent(this);
        }

        public virtual void InitializeMutators()
        {
        }
        
        public Guid id {
            get {
                return _id;
            }
        }

        public List<Mutator> mutators {
            get {
                return _mutators;
            }
        }
    }
}
