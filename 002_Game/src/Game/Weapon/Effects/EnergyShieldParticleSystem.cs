/*
 * Ties a particle system's look to an energy shield system found by tag on the owning actor. Awake
 * finds the actor. OnActorStart finds the shield owner and uses the matching shield system at
 * once, or waits for it to be added. From then on, every shield state change re-evaluates the
 * curves and gradient at the shield's Health, then plays or stops the particles depending on
 * whether any shield is enabled. OnDestroy removes both event handlers.
 */
using Game.Actor;
using UnityEngine;

namespace Game.Weapon.Effects
{
    public class EnergyShieldParticleSystem : BehaviourActorComponent
    {
        [Header("References")]
        [SerializeField]
        private string _energyShieldSystemTag = "EnergyShield";

        [SerializeField]
        private ParticleSystem _particleSystem = null;

        [Header("Play/Stop Behavior")]
        [SerializeField]
        private bool _withChildren = false;

        [SerializeField]
        private ParticleSystemStopBehavior _stopBehavior;

        [Header("Main")]
        [SerializeField]
        private AnimationCurve _lifetimeMultiplierCurve = null;

        [SerializeField]
        private AnimationCurve _speedMultiplierCurve = null;

        [SerializeField]
        private AnimationCurve _sizeMultiplierCurve = null;

        [SerializeField]
        private Gradient _startColorGradient = null;

        [Header("Rotation over Lifetime")]
        [SerializeField]
        private AnimationCurve _xMultiplierCurve = null;

        [SerializeField]
        private AnimationCurve _yMultiplierCurve = null;

        [SerializeField]
        private AnimationCurve _zMultiplierCurve = null;

        private IEnergyShieldOwner _energyShieldOwner = null;
        private EnergyShieldSystem _energyShieldSystem = null;

        public override void OnActorStart()
        {
            // If the actor has no IEnergyShieldOwner, nothing is subscribed and the particles are
            // never driven.
            _energyShieldOwner = Common.Iface.FindIface<IEnergyShieldOwner>(actor);
            if (_energyShieldOwner != null)
            {
                EnergyShieldSystem energyShieldSystem = _energyShieldOwner.GetShieldSystem(_energyShieldSystemTag);
                if (energyShieldSystem == null)
                {
                    _energyShieldOwner.ShieldSystemAdded += OnEnergyShieldSystemAdded;
                }
                else {
                    OnEnergyShieldSystemAdded(energyShieldSystem);
                }
            }
        }

        protected override void OnDestroy()
        {
            if (_energyShieldOwner != null)
            {
                _energyShieldOwner.ShieldSystemAdded -= OnEnergyShieldSystemAdded;
            }
            if (_energyShieldSystem != null)
            {
                _energyShieldSystem.ShieldStateChanged -= OnShieldStateChanged;
            }
        }

        private void Awake()
        {
            // GetComponentInParent also searches this object itself, so the actor may be on the
            // same object or on any ancestor.
            actor = GetComponentInParent<IActor>();
        }

        private void OnEnergyShieldSystemAdded(EnergyShieldSystem energyShieldSystem)
        {
            // Systems with another tag are ignored. The first match unsubscribes, so the handler
            // binds only one system.
            if (energyShieldSystem.ShieldTag != _energyShieldSystemTag)
            {
                return;
            }
            _energyShieldOwner.ShieldSystemAdded -= OnEnergyShieldSystemAdded;
            _energyShieldSystem = energyShieldSystem;
            _energyShieldSystem.ShieldStateChanged += OnShieldStateChanged;
            // Applied once immediately, so the particles match the shield's current state instead
            // of waiting for the next change.
            OnShieldStateChanged(_energyShieldSystem);
        }

        private void OnShieldStateChanged(EnergyShieldSystem energyShieldSystem)
        {
            // Health is the x input of every curve and of the gradient, so they have to be
            // authored over the range Health takes.
            float time = energyShieldSystem.Health;
            ParticleSystem.MainModule main = _particleSystem.main;
            main.startLifetimeMultiplier = _lifetimeMultiplierCurve.Evaluate(time);
            main.startSpeedMultiplier = _speedMultiplierCurve.Evaluate(time);
            main.startSizeMultiplier = _sizeMultiplierCurve.Evaluate(time);
            main.startColor = _startColorGradient.Evaluate(time);
            ParticleSystem.RotationOverLifetimeModule rotationOverLifetime = _particleSystem.rotationOverLifetime;
            rotationOverLifetime.xMultiplier = _xMultiplierCurve.Evaluate(time);
            rotationOverLifetime.yMultiplier = _yMultiplierCurve.Evaluate(time);
            rotationOverLifetime.zMultiplier = _zMultiplierCurve.Evaluate(time);
            if (energyShieldSystem.EnabledShieldsCount > 0)
            {
                // isPlaying is checked before Play and Stop, so repeated state changes do not
                // restart a running system.
                if (!_particleSystem.isPlaying)
                {
                    _particleSystem.Play(_withChildren);
                }
            }
            else if (_particleSystem.isPlaying)
            {
                _particleSystem.Stop(_withChildren, _stopBehavior);
            }
        }
    }
}
