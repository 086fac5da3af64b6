/*
 * Charged bouncing energy weapon: a shot hits a first target, then an arc jumps along a
 * precomputed chain of targets, and each jump is raycast, drawn as a mesh segment and damaged with
 * a falloff. The chain is computed and broadcast through ShocktrainActorComponent when locally
 * controlled online, only computed when offline, and taken from the received queue for other
 * roles, so every client bounces along the same targets. InitTrace builds a trace only while
 * _trace is null, and the Bounce coroutine consumes the trace and clears it at the end. Charging
 * turns the time between Charge and Discharge, times _chargeRate, into a scheduled shot count that
 * also multiplies damage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BattleMechs.Client.Message.balance;
using Game.Core;
using Game.Damage;
using Scripts.Core;
using Scripts.Utils;
using UnityEngine;

namespace Game.Weapon.Shocktrain
{
    [AddComponentMenu("Game/Weapon/Shocktrain")]
    public class Shocktrain : EnergyArc, IChargeWeapon
    {
        //Bounce settings
        [Header("Bounce settings")]
        [Space(5)]
        [Tooltip("Radius of bounce")]
        [SerializeField]
        private float _radius = 1000f;

        [Tooltip("Max Bounce Count")]
        [SerializeField]
        private int _maxBounce = 10;

        [Tooltip("If true, target cannot be hitted twice")]
        [SerializeField]
        private bool _targetMustBeUnique = true;

        [Tooltip("Decrease damage on shields as well")]
        [SerializeField]
        private bool _loseDamageOnShields;

        [Tooltip("Weight of target in bounce calculator: distance / bounceWeightCoefficient ^ hitCount")]
        [SerializeField]
        private float _bounceWeightCoefficient = 1f;

        [Tooltip("Should shield affect the bounce count?")]
        [SerializeField]
        private bool _shieldIsBounceTarget;

        /// <summary>
        /// Converted to a fraction and clamped to [-1, 1] before use, so negative values raise
        /// damage per bounce, at most doubling it.
        /// </summary>
        [Tooltip("Decrease damage every bounce. [-100,100]")]
        [SerializeField]
        private float _damageDecreasePercent = 10f;

        [Tooltip("Ex. lose 10%. True: Damage like 100 - 90 - 80- 70; False: 100 - 90 - 81 - 72")]
        [SerializeField]
        private bool _calculateFromMaxDamage = true;

        [Tooltip("If bounce comes out of the mech, should it damage it's shield from inside?")]
        [SerializeField]
        private bool _ignoreShieldsOfOwnerAfterTowerHit = true;

        [Tooltip("Delay between bounces. Can be 0")]
        [SerializeField]
        private float _bounceDelay = 0.5f;

        [Tooltip("Ignore mech if hitted shield")]
        [SerializeField]
        private bool _ignoreOwnerAfterShield = true;

        [Tooltip("Ignore mech with stalker ability")]
        [SerializeField]
        private bool _ignoreStealth;

        //Charge settings
        [Header("Charge settings")]
        [Space(5)]
        [SerializeField]
        private int _minCharge = 1;

        [SerializeField]
        private int _maxCharge = 1;

        [SerializeField]
        private float _chargeRate;

        //Effects
        private readonly List<MeshRenderer> _effectMeshRenderers = new List<MeshRenderer>();

        //Raycst and trace
        private ShocktrainTrace _trace;
        /// <summary>
        /// Root GameObject instance id of the last damaged target in the current shot; 0 means none
        /// yet, so the first hit never counts as a bounce.
        /// </summary>
        private int _prevTarget;
        /// <summary>
        /// Number of damage decreases applied so far in the current shot; reset in MakeShot.
        /// </summary>
        private int _bounceCountToDecreaseDamage;
        /// <summary>
        /// Reused hit buffer passed by ref to GameCoreUtils.RaycastNonAlloc for the jumps between
        /// bounce targets.
        /// </summary>
        private RaycastHit[] _raycastHitsBuffer = new RaycastHit[18];
        /// <summary>
        /// Damage of the previous hit, used as the base for compounding falloff when
        /// _calculateFromMaxDamage is false.
        /// </summary>
        private float _lastDamage;

        //Charge
        private Game.ActorNetwork.IActorNetwork _actorNetwork;
        /// <summary>
        /// Last value given to SetScheduledShotCount while locally controlled, replayed when
        /// shooting locks clear.
        /// </summary>
        private int _sheduledCount;
        /// <summary>
        /// float.MaxValue means not charging; Charge only records a start when the current time is
        /// below this value.
        /// </summary>
        private float _startChargeTime = float.MaxValue;
        /// <summary>
        /// Scheduled counts at or above this value request a Discharge instead of continued
        /// charging.
        /// </summary>
        private const float StartChargeScheduledShotCountThreshold = 10000;
        public event Action<bool, IChargeWeapon> ChargeStateChangedEvent;

        //Effect names
        private const string TraceRendererName = "ShocktrainTraceRenderer_";

        private IShocktrainActorComponent _shocktrainActorComponent;

        private ActorNetwork.NetRole _netRole;
        /// <summary>
        /// Resolved lazily from the actor and cached; RemoveComponent clears the cache.
        /// </summary>
        private Game.ActorNetwork.IActorNetwork ActorNetwork
        {
            get { return _actorNetwork ?? (_actorNetwork = Game.Common.Iface.FindIface<Game.ActorNetwork.IActorNetwork>(actor)); }
        }
        /// <summary>
        /// NetRole.None is treated as unresolved, so the role is queried again on each access until
        /// it becomes something else, and is then cached.
        /// </summary>
        private Game.ActorNetwork.NetRole NetRole
        {
            get
            {
                if (_netRole == Game.ActorNetwork.NetRole.None)
                {
                    _netRole = ActorNetwork.SafeGetNetRole();
                }
                return _netRole;
            }
        }

        /// <summary>
        /// While _trace is set, later calls keep the existing trace, so each shot builds or fetches
        /// it once. Online owners compute and broadcast it and offline owners only compute it.
        /// Every other role takes the next received trace, which is null if none is queued.
        /// </summary>
        void InitTrace(IHitable firstHitable)
        {
            if(_trace != null)return;

            switch (NetRole)
            {
                case Game.ActorNetwork.NetRole.LocalControlledOnline:
                    _trace = CalculateTrace(firstHitable);
                    _shocktrainActorComponent.SendTrace(_trace);
                    break;
                case Game.ActorNetwork.NetRole.LocalControlledOffline:
                    _trace = CalculateTrace(firstHitable);
                    break;
                default:
                    _trace = _shocktrainActorComponent.GetTrace();
                    break;
            }
        }

        /// <summary>
        /// Balance values override the serialized charge settings only when present; null fields
        /// keep the current values.
        /// </summary>
        public override void ApplyBalance(EquipBalance balance)
        {
            base.ApplyBalance(balance);
            if (balance != null)
            {
                _maxCharge = balance.MaxCharges ?? _maxCharge;
                _chargeRate = (float)(balance.ChargeRate ?? _chargeRate);
            }
        }

        #region Life cycle

        public override void OnActorStart()
        {
            base.OnActorStart();
            ReloadingEvent += OnReloading;
            LockShootingEvent += OnShootingLock;
            // The weapon slot index doubles as the network event id for trace messages.
            _shocktrainActorComponent = new ShocktrainActorComponent(actor as Game.ActorTools.BaseCombatActor, Equipment.slotIndex);
        }

        protected override void OnDestroy()
        {
            if ((_shocktrainActorComponent as MonoBehaviour) != null)
            {
                _shocktrainActorComponent.Release();
            }
            Extensions.SafeInvoke(ChargeStateChangedEvent, false, this);
            base.OnDestroy();
        }

        /// <summary>
        /// Each activation resets per-shot ammo use to the minimum charge and starts charging at
        /// once.
        /// </summary>
        public override void OnActorActivate()
        {
            base.OnActorActivate();
            ammoConsumptionPerShot = _minCharge;
            Charge();
        }

        protected override void RemoveComponent()
        {
            // Trace renderers are created without a parent, so they are destroyed here explicitly.
            _effectMeshRenderers.ForEach(mr =>
            {
                if (mr != null)
                {
                    Destroy(mr.gameObject);
                }
            });

            ReloadingEvent -= OnReloading;
            LockShootingEvent -= OnShootingLock;
            _actorNetwork = null;
            base.RemoveComponent();
        }

        #endregion

        #region Raycast And Trace

        protected override void TryShot()
        {
            // A remote copy fires only once a trace has arrived, which keeps its shots paired
            // one-to-one with the owner's broadcast traces.
            if (NetRole == Game.ActorNetwork.NetRole.RemoteControlled && !_shocktrainActorComponent.HasNextTrace())
            {
                return;
            }
            base.TryShot();
        }

        protected override void PrepareShotMetrics()
        {
            // Remote copies aim at the first living target of the received trace instead of using
            // their own aim. DequeueUntilFirstAlive drops dead leading entries but leaves the live
            // one queued for Bounce. If none is alive, the shot goes along the weapon's forward
            // direction.
            if (NetRole == Game.ActorNetwork.NetRole.RemoteControlled)
            {
                InitTrace(null);
                if (_trace.Trace.Count > 0)
                {
                    lastShotPosition = transform.position;
                    var targetComponent = _trace.DequeueUntilFirstAlive();
                    if (targetComponent != null)
                    {
                        var targetPoint = Game.Common.Iface.FindIface<IAimTarget>(targetComponent).AimPoint;
                        lastShotDirection = (targetPoint - lastShotPosition).normalized;
                    }
                    else
                    {
                        lastShotDirection = transform.forward;
                    }
                    return;
                }
            }
            base.PrepareShotMetrics();
        }

        protected override void MakeShot()
        {
            // The scheduled count from Discharge is capped at _maxCharge. shotCounterIncrement
            // later multiplies damage and ammoConsumptionPerShot spends that much ammo, so 4
            // scheduled with _maxCharge 3 consumes 3 ammo and deals triple damage.
            var shotCount = scheduledShotCount;
            if (_maxCharge < shotCount)
                shotCount = _maxCharge;
            shotCounterIncrement = shotCount;
            ammoConsumptionPerShot = shotCount;
            // Falloff state is reset per shot, so each shot starts at full Damage with no previous
            // target.
            _bounceCountToDecreaseDamage = 0;
            _lastDamage = Damage;
            _prevTarget = 0;
            base.MakeShot();
            // Restored after the base shot so that ammo use outside MakeShot stays at the minimum
            // charge.
            ammoConsumptionPerShot = _minCharge;
        }

        protected override void ProcessHit(IHitable hitable, ref RaycastHit hit)
        {
            // InitTrace runs before the base hit handling so that _trace, which
            // AffectedTargetValue dereferences, is already set. On a locally controlled weapon
            // this hitable seeds the chain.
            InitTrace(hitable);
            base.ProcessHit(hitable, ref hit);
            // A hit plays the chain out over time. A miss discards the trace so the next shot
            // builds or fetches a new one.
            if (hitable != null)
            {
                StartCoroutine(Bounce());
            }
            else
            {
                _trace = null;
            }
        }

        private ShocktrainTrace CalculateTrace(IHitable hitable)
        {

            var trace = ShocktrainTraceCalculator.CalculateTrace((int)CollisionLayerMask, hitable, _maxBounce, _radius, _targetMustBeUnique, _shieldIsBounceTarget, _ignoreShieldsOfOwnerAfterTowerHit, _ignoreOwnerAfterShield, _bounceWeightCoefficient, _ignoreStealth, actor);
            var affectedTargetNum = SelectAffectedTarget(trace);
            return new ShocktrainTrace(trace, affectedTargetNum);
        }

        /// <summary>
        /// Marks the first chain entry as the affected target, or returns -1 for an empty chain.
        /// </summary>
        private static int SelectAffectedTarget(Queue<IHitable> trace)
        {
            var traceCount = trace.Count;
            if (traceCount == 0)
            {
                return -1;
            }
            return 0;
        }

        private IEnumerator Bounce()
        {
            if (_trace.Trace.Count > 0)
            {
                // Enough segment renderers are ensured for the whole queue before dequeuing, so
                // RenderTrace indexes stay in range. The first entry serves only as the start
                // point and is not damaged here.
                RecalculateAmountOfEffectMeshes(_trace.Trace.Count);
                var firstTargetGameObject = _trace.TryDequeue() as Hitable;
                if(firstTargetGameObject == null)
                {
                    yield break;
                }
                var fromPosition = firstTargetGameObject.transform.position;
                var traceElementNumber = 0;

                // One WaitForSeconds is reused for all bounces; with zero delay the whole chain
                // resolves within a single frame.
                var waitForSeconds = _bounceDelay > 0 ? new WaitForSeconds(_bounceDelay) : null;
                while (_trace.Trace.Count > 0)
                {
                    var hitableTo = _trace.TryDequeue();
                    var targetGameObject = hitableTo as Hitable;

                    // Non-Hitable entries are skipped without using a segment index or waiting.
                    if (targetGameObject == null)
                    {
                        continue;
                    }
                    var toPosition = targetGameObject.transform.position;
                    // The ray only tests the target owner's layer, including triggers, so objects
                    // on other layers do not block the jump.
                    var hitsLength = GameCoreUtils.RaycastNonAlloc(fromPosition, toPosition, ref _raycastHitsBuffer,
                    (1 << (hitableTo.owner as Game.ActorTools.BaseCombatActor).gameObject.layer), queryTriggerInteraction: true);
                    if (hitsLength > 0)
                    {
                        RenderTrace(traceElementNumber, fromPosition, toPosition);
                        var hitElement = _raycastHitsBuffer[0];
                        // Keeps the hit with the greatest distance; on equal distances the later
                        // hit wins.
                        for (var i = 1; i < hitsLength; i++)
                        {
                            var currHitElement = _raycastHitsBuffer[i];
                            if (hitElement.distance <= currHitElement.distance)
                            {
                                hitElement = _raycastHitsBuffer[i];
                            }
                        }
                        // Calls the base hit handling directly, not this override, so bounce hits
                        // never re-init the trace or start another Bounce.
                        base.ProcessHit(hitableTo, ref hitElement);
                        fromPosition = toPosition;
                    }
                    // When the ray misses, fromPosition stays put, so the next jump starts from
                    // the last reached target, yet the segment index still advances.
                    traceElementNumber++;

                    if (_bounceDelay > 0f)
                    {
                        yield return waitForSeconds;
                    }
                }
            }
            // Clearing the trace lets the next ProcessHit build a fresh one. Segments stay visible
            // for _energyMeshDeactivationDelay and are then hidden.
            _trace = null;
            yield return new WaitForSeconds(_energyMeshDeactivationDelay);
            DisableTraceMeshRenderers();
        }

        protected override void CalculateDamageValue(IHitable hitable, Vector3 hitPoint, RaycastHit hit)
        {
            if (hitable == null)
            {
                return;
            }
            if (hit.collider == null)
            {
                return;
            }
            var damageController = hitable.damageController;
            // Only colliders on a layer in DamageLayerMask take damage; hits on other layers leave
            // the falloff state unchanged.
            if (damageController != null && ((1 << hit.collider.gameObject.layer) & (int)DamageLayerMask) != 0)
            {
                var myCurrentEquipment = (damageController as DamageController).GetComponent<MechEquipment>();
                var isMech = myCurrentEquipment != null;
                int compareGameObjectId;
                // Hits are grouped by actor root, so different parts of one actor share an id.
                // Mech parts are resolved through their equipment's actor and everything else
                // through the damage controller's owner.
                if (isMech)
                {
                    compareGameObjectId = myCurrentEquipment.actor.root.gameObject.GetInstanceID();
                }
                else
                {
                    compareGameObjectId = ((damageController as DamageController).owner as Actor.Actor).root.gameObject.GetInstanceID();
                }

                var decreaseDamage = false;
                // Without _loseDamageOnShields, damage drops only when the chain moves to a
                // different root than the last hit. With it, every hit after the first drops
                // damage, even one on the same root.
                if (_prevTarget != compareGameObjectId && !_loseDamageOnShields && _prevTarget != 0)
                {
                    _bounceCountToDecreaseDamage++;
                    decreaseDamage = true;
                }
                else if (_prevTarget != 0 && _loseDamageOnShields)
                {
                    _bounceCountToDecreaseDamage++;
                    decreaseDamage = true;
                }

                _prevTarget = compareGameObjectId;

                // Tick time shrinks as the hit distance grows and feeds the DoT accumulation
                // below.
                var tickTime = shotInterval * (_energyMaxRange - hit.distance) * _invEnergyMaxRange;

                float damageDecreaseValue;
                // In from-max mode the reduction is bounces times percent, applied to base Damage
                // on every hit: 10% gives 100, 90, 80, 70. Otherwise a fixed fraction is applied
                // to the previous damage, and only on counted bounces: 100, 90, 81, 72.9.
                if (_calculateFromMaxDamage)
                {
                    damageDecreaseValue = Mathf.Clamp(_bounceCountToDecreaseDamage * _damageDecreasePercent * 0.01f, -1f, 1f);
                }
                else
                {
                    damageDecreaseValue = Mathf.Clamp(_damageDecreasePercent * 0.01f, -1f, 1f);
                }

                var newDamage = _calculateFromMaxDamage ? Damage : _lastDamage;

                if (decreaseDamage || _calculateFromMaxDamage)
                {
                    newDamage *= (1f - damageDecreaseValue);
                }

                _lastDamage = newDamage;

                // The charge count multiplies damage: 2 charges at 90 deal 180 before DoT scaling.
                var damageValue = newDamage * shotCounterIncrement;
                var dotController = hitable.dotController;
                if (dotController != null)
                {
                    var accumulationValue = _accumulationRate * tickTime;
                    damageValue *= dotController.AccumulateValue(accumulationValue, ref hitPoint);
                }

                damageInfo.damage = damageValue;
                damageInfo.HitPoint = hitPoint;
                damageInfo.DistanceSqr = WeaponUtils.GetDamageDistanceSqrForClanQuest(this, hitable);
                // Tags whether this is the trace's affected target: 1 for it, 255 for all others.
                damageInfo.AffectedTargets = AffectedTargetValue(hitable);
                damageController.AffectHp(damageInfo);
            }
        }

        private int AffectedTargetValue(IHitable target)
        {
            return _trace.IsAffectedTarget(target) ? 1 : 255;
        }
        #endregion

        #region Effects

        private void RenderTrace(int traceCount, Vector3 from, Vector3 to)
        {
            // The index comes from Bounce's segment counter, and RecalculateAmountOfEffectMeshes
            // has already sized the pool for it.
            var mr = _effectMeshRenderers[traceCount];
            mr.transform.rotation = Quaternion.LookRotation(to - from);
            mr.transform.position = from;
            UpdateEnergyMesh((to - from).magnitude, mr.GetComponent<MeshFilter>().sharedMesh);

            mr.enabled = true;
        }

        /// <summary>
        /// Grows the renderer pool up to traceLength without ever shrinking it, then hides all
        /// segments left from the previous shot.
        /// </summary>
        private void RecalculateAmountOfEffectMeshes(int traceLength)
        {
            if (traceLength > _effectMeshRenderers.Count)
            {
                for (int i = _effectMeshRenderers.Count; i < traceLength; i++)
                {
                    var go = new GameObject(TraceRendererName + i);
                    var mf = go.AddComponent<MeshFilter>();
                    var mesh = CreateEnergyMesh();
                    InitEnergyMesh(mesh);
                    mf.sharedMesh = mesh;

                    var mr = go.AddComponent<MeshRenderer>();
                    mr.sharedMaterial = _energyMeshMaterial;
                    // Left unparented so segments stay in world space regardless of weapon
                    // movement; RemoveComponent destroys them.
                    go.transform.SetParent(null);
                    _effectMeshRenderers.Add(mr);
                }
            }
            DisableTraceMeshRenderers();
        }

        private void DisableTraceMeshRenderers()
        {
            for (int i = 0; i < _effectMeshRenderers.Count; i++)
            {
                _effectMeshRenderers[i].enabled = false;
            }
        }

        #endregion

        #region Charge

        /// <summary>
        /// While locally controlled, the value is always stored, and nothing more happens during a
        /// reload. A value at or above the threshold discharges unless shooting is locked by
        /// anything beyond the reload alone. Anything else, including a blocked discharge, keeps or
        /// starts charging. Remote copies pass the value straight to the base.
        /// </summary>
        protected override void SetScheduledShotCount(int value)
        {
            if (ActorNetwork.IsLocalControlled())
            {
                _sheduledCount = value;
                if (isReloading)
                {
                    return;
                }
                if (StartChargeScheduledShotCountThreshold <= value)
                {
                    if (shootingLockCount == 0 || (shootingLockCount == 1 && isShootingLockedByReload))
                    {
                        Discharge();
                        return;
                    }
                }
                Charge();
                return;
            }
            base.SetScheduledShotCount(value);
        }

        private void Charge()
        {
            if (isCharging)
                return;
            var currentTime = Time.time;
            // Only an idle weapon (start time at MaxValue) records a start, so repeated calls keep
            // the first start time.
            if (currentTime < _startChargeTime && !isCharging)
            {
                _startChargeTime = currentTime;
                isCharging = true;
                Extensions.SafeInvoke(ChargeStateChangedEvent, true, this);
            }
        }

        private void Discharge()
        {
            if (!isCharging)
            {
                return;
            }
            var currentTime = Time.time;
            // Held time times _chargeRate is truncated, clamped to [_minCharge, _maxCharge] and
            // then capped by ammo. A rate of 2 held for 1.6 s gives 3; with only 2 ammo it becomes
            // 2, and with 0 ammo it can fall below _minCharge.
            var time = currentTime - _startChargeTime;
            _startChargeTime = float.MaxValue;
            isCharging = false;

            int charge = (int)(time * _chargeRate);
            if (charge < _minCharge)
            {
                charge = _minCharge;
            }
            else if (_maxCharge < charge)
            {
                charge = _maxCharge;
            }

            if (ammo < charge)
            {
                charge = (int)ammo;
            }

            // Schedules the shots through the base, bypassing this override's charge logic.
            base.SetScheduledShotCount(charge);
            if (0f <= time)
            {
                Extensions.SafeInvoke(ChargeStateChangedEvent, false, this);
            }
        }

        /// <summary>
        /// The end of a reload restarts charging; the start of a reload cancels the current charge
        /// without firing.
        /// </summary>
        private void OnReloading(bool isReloading, bool wasReloading, float deltaAmmo, IShootingWeapon weapon)
        {
            if (!isReloading && wasReloading)
            {
                Charge();
            }
            else if (!wasReloading && isReloading)
            {
                _startChargeTime = float.MaxValue;
                isCharging = false;
                Extensions.SafeInvoke(ChargeStateChangedEvent, false, this);
            }
        }

        private void OnShootingLock(bool isShootingLocked, IShootingWeapon weapon)
        {
            // When the last lock lifts, the stored request is replayed, so a discharge that a lock
            // blocked still fires.
            if (ActorNetwork.IsLocalControlled() && shootingLockCount == 0)
            {
                SetScheduledShotCount(_sheduledCount);
            }
        }

        /// <summary>
        /// Live, unrounded form of Discharge's formula. When idle, the start time is MaxValue, so
        /// elapsed time is hugely negative and the value clamps to _minCharge, or to ammo if that
        /// is lower.
        /// </summary>
        public float chargeValue
        {
            get
            {
                var currentTime = Time.time;
                var time = currentTime - _startChargeTime;

                var charge = time * _chargeRate;

                if (charge < _minCharge)
                {
                    charge = _minCharge;
                }
                else if (_maxCharge < charge)
                {
                    charge = _maxCharge;
                }

                if (ammo < charge)
                {
                    charge = ammo;
                }

                return charge;
            }
        }

        public bool isCharging { get; private set; }

        public float minCharge
        {
            get { return _minCharge; }
        }

        public float maxCharge
        {
            get { return _maxCharge; }
        }

        #endregion
    }
}
