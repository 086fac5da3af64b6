/*
 * Toggles a shield stance. Each accepted start flips `_active`. While the ability is on, it
 * activates the shield equipment, locks shooting on weapons in configured slots (only if a shield
 * was found), locks the motion direction, turns the body toward the turret every frame, and
 * enables the listed mutator components. Turning it off reverses each of these. The flag is sent
 * as a one-byte payload through the actor-events controller when one exists, and is applied
 * directly otherwise. `_clickCooldown` throttles toggles. Equipment changes keep the shield and
 * the blocked-weapon references current, including relocking swapped weapons while blocked.
 */
using UnityEngine;
using System;
using Game.Equipment;
using Game.Weapon;
using Game.Common;
using Game.Audio.AudioEffectManager;
using Game.ActorNetwork;
using Game.Actor;
using Game.AnimActor;
using Game.Mutator;

public class RhinoRushAbility: Ability
{
    private AbilityUI                       _abilityUI                      = null;

    private IActorEventsController          _actorEventsController          = null;

    [SerializeField]
    private float                           _clickCooldown                  = 0.0f;
    /// <summary>
    /// Starts at `float.MinValue` so the first toggle is always allowed.
    /// </summary>
    private float                           _nextTime                       = float.MinValue;
    private bool                            _active                         = false;
    private byte[]                          _cachedArgs                     = null;

    // Shield

    [SerializeField]
    [HeaderAttribute("Equipment")]
    private int                             _shieldsEquipmentSlotIndex      = 0;

    private AnimatedEquipment               _shield                         = null;

    // Blocking weapons

    [SerializeField]
    private int[]                           _blockWeaponSlotIndexes         = null;

    /// <summary>
    /// Records whether the shooting locks are currently applied, so that `SetLockOnWeapons` locks
    /// or unlocks each weapon only once per transition.
    /// </summary>
    private bool                            isBlocked                       = false;
    /// <summary>
    /// Parallel to `_blockWeaponSlotIndexes`: entry i holds the equipment in slot
    /// `_blockWeaponSlotIndexes[i]`, or null.
    /// </summary>
    private IEquipment[]                    _blockWeapons                   = null;

    // Turret

    private AnimMotion                      _motion                         = null;
    private Turret                          _turret                         = null;

    /// <summary>
    /// Enabled only while the ability is active and disabled otherwise; null entries are skipped.
    /// </summary>
    [SerializeField]
    protected BaseMutatorComponent[]        mutatorComponents               = null;


    [SerializeField]
    private int                             _actorEventIndex                = -1;

    private void SerializeState(ref byte[] args)
    {
        if (_cachedArgs == null)
        {
            _cachedArgs = new byte[1];
        }

        _cachedArgs[0] = _active ? (byte)1 : (byte)0;
        args = _cachedArgs;
    }
    private void DeserializeState(byte[] args)
    {
        if (args == null || args.Length != 1)
        {
            return;
        }

        _active = Convert.ToBoolean(args[0]);
        // Refreshes for both values, so turning the ability off also propagates to remote copies.
        RefreshAbilityState();
    }

    public override void OnActorStart()
    {
        base.OnActorStart();

        WillStartAbilityEvent   += OnBeforeStartAbility;

        if (0 <= _actorEventIndex)
        {
            _actorEventsController = this.actor.FindIface<IActorEventsController>();
            if(_actorEventsController != null)
            {
                _actorEventsController.AddEvent(_actorEventIndex, ActorEventAction, SerializeState);

                IActorNetwork actorNetwork = this.actor.FindIface<IActorNetwork>();
                if (actorNetwork != null && actorNetwork.netRole == NetRole.RemoteControlled)
                {
                    _actorEventsController.RequestState(_actorEventIndex, DeserializeState);
                }
            }
        }

        AttachEquipment();

        // Casts to the concrete types, giving null for other implementations;
        // `RefreshAbilityState` and `LateUpdate` check for null before use.
        _motion = this.actor.FindIface<IMotion>() as AnimMotion;
        _turret = this.actor.FindIface<IAimingController>() as Turret;
    }
    protected override void RemoveComponent()
    {
        if (_actorEventsController != null)
        {
            _actorEventsController.RemoveEvent(_actorEventIndex, ActorEventAction, SerializeState, DeserializeState);
            _actorEventsController          = null;
        }

        WillStartAbilityEvent               -= OnBeforeStartAbility;

        DeattachEquipment();

        base.RemoveComponent();
    }

    private void AttachEquipment()
    {
        IEquipmentSlotCollection col = this.actor.FindIface<IEquipmentSlotCollection>();
        col.EquipmentChangedEvent       += OnEquipmentChangedEvent;

        // An out-of-range shield slot just leaves no shield. Weapons are then never locked, since
        // locking requires a shield.
        if(_shieldsEquipmentSlotIndex < col.count)
        {
            OnEquipmentChangedEvent(null, col[_shieldsEquipmentSlotIndex]);
        }
        else
        {
            _shield = null;
        }

        // Slots that are out of range or empty leave their entry null until an equipment change
        // fills them.
        _blockWeapons   = new IEquipment[_blockWeaponSlotIndexes.Length];
		for(int i = 0; i < _blockWeaponSlotIndexes.Length; i++)
		{
            if(_blockWeaponSlotIndexes[i] < col.count && col[_blockWeaponSlotIndexes[i]].equipment != null)
            {
                _blockWeapons[i] = col[_blockWeaponSlotIndexes[i]].equipment;
            }
		}
    }
    private void DeattachEquipment()
    {
        IEquipmentSlotCollection col = this.actor.FindIface<IEquipmentSlotCollection>();
        col.EquipmentChangedEvent   -= OnEquipmentChangedEvent;
        _shield                     = null;

        if (_blockWeapons != null)
        {
            if(isBlocked)
            {
                SetLockOnWeapons(false);
            }
            _blockWeapons           = null;
        }
    }

    private void OnEquipmentChangedEvent(CollectionChangeInfo<IEquipment> eq, IEquipmentSlot slot)
    {
        // If the shield slot is emptied, the earlier shield reference is kept. If no shield is
        // known while locks are on, the weapons are unlocked.
        if (slot.slotIndex == _shieldsEquipmentSlotIndex)
        {
			IEquipment eqp = slot.equipment;
			if(eqp != null)
            {
                _shield                 = eqp.FindIface<AnimatedEquipment>();
            }
            if(_shield == null && isBlocked)
            {
                SetLockOnWeapons(false);
            }
        }
        else
        {
            // A removed item clears any entry whose slot index matches, unlocking that weapon
            // first if locks are active.
            if (eq != null && eq.removedItem != null)
            {
                for (int i = 0; i < _blockWeapons.Length; i++)
                {
                    if (_blockWeapons[i] != null && _blockWeapons[i].slotIndex == eq.removedItem.slotIndex)
                    {
                        if(isBlocked)
                        {
                            SetLockOnWeaponComponents(_blockWeapons[i], false);
                        }
                        _blockWeapons[i] = null;
                    }
                }
            }

            // Example: with indexes {1,2} and blocking on, a new gun in slot 2 is stored in entry
            // 1 and its shooting components are locked at once.
            for(int i = 0; i < _blockWeaponSlotIndexes.Length; i++)
            {
                if(_blockWeaponSlotIndexes[i] == slot.slotIndex)
                {
                    _blockWeapons[i] = slot.equipment;
                    if (isBlocked)
                    {
                        SetLockOnWeaponComponents(_blockWeapons[i], true);
                    }
                }
            }
        }
    }

    private void SetLockOnWeapons(bool shouldLock)
    {
        // Repeated calls with the current state return early, so locks never stack.
        if(isBlocked == shouldLock)
        {
            return;
        }
        for(int i = 0; i < _blockWeapons.Length; i++)
        {
            SetLockOnWeaponComponents(_blockWeapons[i], shouldLock);
        }
        isBlocked = shouldLock;
    }
    private void SetLockOnWeaponComponents(IEquipment eq, bool shouldLock)
    {
        if(eq == null)
        {
            return;
        }
        // Every component implementing `IShootingWeapon` is locked or unlocked; all other
        // components are ignored.
        ReadOnlyArray<object> components = eq.components;
        for (int i = 0; i < components.count; i++)
        {
            IShootingWeapon wep = components[i] as IShootingWeapon;
            if(wep != null)
            {
                if(shouldLock)
                {
                    wep.LockShooting();
                }
                else
                {
                    wep.UnlockShooting();
                }
            }
        }
    }

    protected void OnBeforeStartAbility(ref bool isStartDenied)
    {
        isStartDenied = isStartDenied || (Time.time < _nextTime);
    }
    protected override void StartAbility()
    {
        // The flag is flipped before serializing, so the payload carries the new state.
        _active = !_active;
        if (_actorEventsController != null)
        {
            byte[] args = null;
            SerializeState(ref args);
            _actorEventsController.ExecuteActorEvent(_actorEventIndex, args);
        }
        else
        {
            RefreshAbilityState();
        }
    }
    private void ActorEventAction(IActor actor, byte[] args)
    {
        DeserializeState(args);
    }

    private void RefreshAbilityState()
    {
        // Example: a toggle at t=10 with a click cooldown of 0.5 refuses further toggles while
        // Time.time < 10.5.
        _nextTime = Time.time + _clickCooldown;

        if (_shield != null)
        {
            _shield.SetActive(_active);
        }
        // Weapons stay unlocked when no shield was found, even while the ability is active.
        SetLockOnWeapons(_active && _shield != null);

        if (_abilityUI != null)
        {
            _abilityUI.SetState(_active ? AbilityUI.State.processToEnable : AbilityUI.State.processToDisable, _clickCooldown);
        }

        if(_motion != null)
        {
            // Snaps toward the turret direction before the direction lock takes effect.
            if (_active && _turret != null)
            {
                _motion.RotateTo(_turret.currentDirection);
            }
            _motion.directionLocked = _active;
        }

        for(int i = 0;  i < mutatorComponents.Length;  ++i)
        {
            BaseMutatorComponent component = mutatorComponents[i];

            if (component != null)
            {
                component.enabled = _active;
            }
        }
    }

    protected override void LateUpdate()
    {
        base.LateUpdate();
        // Keeps the body following the turret every frame while the ability is active.
        if (_motion != null && _turret != null && _active)
        {
            _motion.RotateTo(_turret.currentDirection);
        }
    }

    protected override GameObject Activate()
    {
        GameObject obj  = base.Activate();
        _abilityUI      = obj.GetComponent<AbilityUI>();
        return obj;
    }

    public override string GetAbilityName()
    {
        if (!String.IsNullOrEmpty(_name))
        {
            return _name;
        }
        return "Rhino ability";
    }
    public override string GetAbilityIcon()
    {
        if (!String.IsNullOrEmpty(_icon))
        {
            return _icon;
        }
        return "ch_rhino";
    }
}
