/*
 * Runs a timed stealth ability. Starting it marks the actor stealthy, switches on an antenna taken
 * from a configured equipment slot, and shows a countdown in the ability UI. LateUpdate ends it
 * once `_duration` has passed, and a new start is refused while it is active or until duration
 * plus cooldown has elapsed since the last use. When an actor-events controller is found, the
 * active flag travels as a one-byte payload through `ExecuteActorEvent`, and `ActorEventAction` is
 * registered as that event's handler. Remote-controlled actors also request the current state when
 * they start. Without a controller, `StartAbility` applies the effects locally.
 */
using UnityEngine;
using System;
using Game.Equipment;
using Game.Common;
using Game.ActorTools;
using Game.Audio.AudioEffectManager;
using Game.ActorNetwork;
using Game.AnimActor;
using Game.Actor;

public class JammerAbility: Ability
{
    private AbilityUI                       _abilityUI                      = null;

    private IActorEventsController          _actorEventsController          = null;

    private bool                            _active                         = false;
    private float                           _lastUse                        = 0.0f;
    /// <summary>
    /// One-byte buffer created on first use; `SerializeState` returns this same array instance on
    /// every call.
    /// </summary>
    private byte[]                          _cachedArgs                     = null;

    [HeaderAttribute( "General" )]
    [SerializeField]
    private float                           _duration                       = 0.0f;
    [SerializeField]
    private float                           _cooldown                       = 0.0f;
    [SerializeField]
    private int                             _weaponSlotIndex                = 0;
    /// <summary>
    /// Only a value of 0 or more registers with the actor-events controller, so the default of -1
    /// keeps the ability local.
    /// </summary>
    [SerializeField]
    private int                             _actorEventIndex                = -1;

    private AnimatedEquipment               _antenna                        = null;

    private ChargeStalkerAntenna            _chargeStalkerAntena            = null;

    private void SerializeState(ref byte[] args)
    {
        if (_cachedArgs == null)
        {
            _cachedArgs = new byte[1];
        }

        _cachedArgs[0] = _active ? (byte)1 : (byte)0;
        args = _cachedArgs;
    }
    /// <summary>
    /// A null payload or one whose length is not 1 is ignored, which leaves the current state
    /// unchanged.
    /// </summary>
    private void DeserializeState(byte[] args)
    {
        if (args == null || args.Length != 1)
        {
            return;
        }

        // `Convert.ToBoolean` gives true for any nonzero byte, and only a true value reapplies the
        // effects through `RefreshAbility`.
        _active = Convert.ToBoolean(args[0]);
        if (_active)
        {
            RefreshAbility();
        }
    }

    public override void OnActorStart()
    {
        base.OnActorStart();

        WillStartAbilityEvent += OnBeforeStartAbility;

        // `float.MinValue` keeps `_lastUse + _duration + _cooldown` hugely negative, so the first
        // start is never refused by the timing check.
        _lastUse = float.MinValue;
        if (0 <= _actorEventIndex)
        {
            _actorEventsController = this.actor.FindIface<IActorEventsController>();
            if(_actorEventsController != null)
            {
                _actorEventsController.AddEvent(_actorEventIndex, ActorEventAction, SerializeState);

                IActorNetwork actorNetwork = this.actor.FindIface<IActorNetwork>();
                // A remote-controlled copy pulls the current state, so a jammer already running on
                // the owning side shows up here too.
                if (actorNetwork != null && actorNetwork.netRole == NetRole.RemoteControlled)
                {
                    _actorEventsController.RequestState(_actorEventIndex, DeserializeState);
                }
            }
        }

        AttachToWeapon();
    }
    protected override void RemoveComponent()
    {
        if (_actorEventsController != null)
        {
            _actorEventsController.RemoveEvent(_actorEventIndex, ActorEventAction, SerializeState, DeserializeState);
            _actorEventsController          = null;
        }

        WillStartAbilityEvent -= OnBeforeStartAbility;

        DeattachFromWeapon();

        base.RemoveComponent();
    }

    private void AttachToWeapon()
    {
        IEquipmentSlotCollection slots = this.actor.FindIface<IEquipmentSlotCollection>();
        slots.EquipmentChangedEvent     += OnEquipmentChangedEvent;

        // With an out-of-range slot index the component disables itself and skips the initial
        // lookup, although the equipment-change subscription stays in place.
        if (_weaponSlotIndex >= slots.count)
        {
            UnityEngine.Debug.LogWarning("[ABILITY] OutOfBounds _weaponSlotIndex.");
            _antenna = null;
            enabled = false;
            return;
        }

        // Runs the handler once for what the slot already holds, passing null for the change info.
        OnEquipmentChangedEvent(null, slots[_weaponSlotIndex]);
    }
    private void DeattachFromWeapon()
    {
        IEquipmentSlotCollection slots  = this.actor.FindIface<IEquipmentSlotCollection>();
        slots.EquipmentChangedEvent     -= OnEquipmentChangedEvent;
        _antenna                        = null;
    }

    private void OnEquipmentChangedEvent(CollectionChangeInfo<IEquipment> eq, IEquipmentSlot slot)
    {
        // Only the configured weapon slot matters. If that slot is empty, the previously found
        // antenna references are kept.
        if (slot.slotIndex == _weaponSlotIndex)
        {
			IEquipment eqp = slot.equipment;
			if(eqp != null)
            {
                _antenna                        = eqp.FindIface<AnimatedEquipment>();
                if(_antenna != null)
                {
                    _chargeStalkerAntena        = _antenna.FindIface<ChargeStalkerAntenna>();
                }
            }
        }
    }

    protected void OnBeforeStartAbility(ref bool isStartDenied)
    {
        // Refuses the start while the ability is active. With duration 5 and cooldown 10, a use at
        // t=100 also blocks new starts until t=115.
        isStartDenied = isStartDenied || _active;
        isStartDenied = isStartDenied || Time.time < _lastUse + _duration + _cooldown;
    }
    protected override void StartAbility()
    {
        // The flag is set before serializing so that the payload carries 1.
        _active                             = true;
        if (_actorEventsController != null)
        {
            byte[] args = null;
            SerializeState(ref args);
            _actorEventsController.ExecuteActorEvent(_actorEventIndex, args);
        }
        else
        {
            RefreshAbility();
        }
    }
    private void ActorEventAction(IActor actor, byte[] args)
    {
        DeserializeState(args);
    }

    private void RefreshAbility()
    {
        // Each receiver stamps its own time, so the duration counts from the moment the effect was
        // applied on that side.
        _lastUse = Time.time;
        BaseCombatActor combatActor = this.actor as BaseCombatActor;
        combatActor.stealth               = true;

        if (_antenna)
        {
            _antenna.SetActive(true);
        }

        if (_abilityUI != null)
        {
            _abilityUI.SetState(AbilityUI.State.active, _duration);
        }

        if(_chargeStalkerAntena != null)
        {
            _chargeStalkerAntena.SetActive(true, _duration);
        }
    }

    protected override void LateUpdate()
    {
        base.LateUpdate();
        if(!_active)
        {
            return;
        }

        // Example: with a use at t=100 and duration 5, the ability stays active while 105 >
        // Time.time and shuts down on the first frame at t=105 or later.
        _active = _lastUse + _duration > Time.time;
        if(!_active)
        {
            Shutdown();
        }
    }
    private void Shutdown()
    {
        BaseCombatActor combatActor   = this.actor as BaseCombatActor;
        combatActor.stealth = false;

        if (_antenna)
        {
            _antenna.SetActive(false);
        }

        if (_abilityUI != null)
        {
            // The UI switches to its disabled state and is given the cooldown length.
            _abilityUI.SetState(AbilityUI.State.disable, _cooldown);
        }
    }

    protected override GameObject Activate()
    {
        GameObject obj          = base.Activate();
        _abilityUI              = obj.GetComponent<AbilityUI>();
        return obj;
    }
    protected override void Deactivate()
    {
        // Deactivating while active first removes stealth, the antenna effect and the UI state.
        if (_active)
        {
            Shutdown();
        }

        base.Deactivate();
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();

        _abilityUI                  = null;
        _actorEventsController      = null;
        _antenna                    = null;
        _chargeStalkerAntena        = null;
    }

    public override string GetAbilityName()
    {
        // An empty or null configured name falls back to a built-in default; the icon follows the
        // same rule.
        if (!String.IsNullOrEmpty(_name))
        {
            return _name;
        }
        return "Stalker ability";
    }
    public override string GetAbilityIcon()
    {
        if (!String.IsNullOrEmpty(_icon))
        {
            return _icon;
        }
        return "ch_stalker";
    }
}
