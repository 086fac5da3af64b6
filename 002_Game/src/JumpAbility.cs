/*
 * Runs a jump ability. A start is refused unless the actor's dynamics report it grounded and
 * `_cooldown` seconds have passed since the last start. An accepted start goes through the
 * actor-events controller with no payload when one is registered, and otherwise calls the jump
 * handler directly. The handler puts the UI into its cooling-down state and calls `IJumping.Jump`.
 */
using UnityEngine;
using System; 
using Game.Common;
using Game.ActorNetwork;
using Game.Actor;
using Game.AnimActor;

public class JumpAbility: Ability
{
    private AbilityUI                       _abilityUI                      = null;

    private IActorEventsController          _actorEventsController          = null;

    private IJumping                        _jumping                        = null;

    /// <summary>
    /// Starts at 0, so with a cooldown of 3 a jump is refused until Time.time reaches 3.
    /// </summary>
    private float                           _last                           = 0.0f;
    [SerializeField]
    private float                           _cooldown                       = 0.0f;
    [SerializeField]
    private int                             _actorEventIndex                = -1;

    public override void OnActorStart()
    {
        base.OnActorStart();
        _jumping                = this.actor.FindIface<IJumping>();

        WillStartAbilityEvent   += OnWillStartJumpAbility;

        if (0 <= _actorEventIndex)
        {
            _actorEventsController = this.actor.FindIface<IActorEventsController>();
            if(_actorEventsController != null)
            {
                // Registered with a null state serializer, because a jump carries no state to
                // send.
                _actorEventsController.AddEvent(_actorEventIndex, JumpActorEventAction, null);
            }
        }
    }

    /// <summary>
    /// Only switches the UI to its broken state when a UI exists; the callback argument goes
    /// unused.
    /// </summary>
    public void Break(System.Action<IActionEventProvider> brokenAction)
    {
        if(_abilityUI != null)
        {
            _abilityUI.SetState(AbilityUI.State.broken);
        }
    }

    protected override void RemoveComponent()
    {
        if (_actorEventsController != null)
        {
            _actorEventsController.RemoveEvent(_actorEventIndex, JumpActorEventAction, null, null);
            _actorEventsController          = null;
        }

        _jumping                            = null;

        WillStartAbilityEvent               -= OnWillStartJumpAbility;

        base.RemoveComponent();
    }

    protected void OnWillStartJumpAbility(ref bool isStartDenied)
    {
        // The dynamics component is looked up anew on every check rather than cached.
        MechDynamics dynamics     = this.actor.FindIface<MechDynamics>();

        // Example: with cooldown 2 and a jump at t=10, starts are refused until t=12, and at any
        // time while airborne.
        if (!dynamics.isGrounded  || _last + _cooldown > Time.time)
        {
            isStartDenied = true;
        }
    }
    protected override void StartAbility()
    {
        if(_actorEventsController != null)
        {
            _actorEventsController.ExecuteActorEvent(_actorEventIndex, null);
        }
        else
        {
            JumpActorEventAction(actor, null);
        }
        // The cooldown is stamped on the starting side after the dispatch, whichever path was
        // taken.
        _last = Time.time;
    }
    private void JumpActorEventAction(IActor actor, byte[] args)
    {
        if (_abilityUI != null)
        {
            _abilityUI.SetState(AbilityUI.State.processToDisable, _cooldown);
        }
        _jumping.Jump();
    }

    protected override GameObject Activate()
    {
        GameObject obj  = base.Activate();
        _abilityUI = obj.GetComponent<AbilityUI>();
        return obj;
    }

    public override string GetAbilityName()
    {
        if (!String.IsNullOrEmpty(_name))
        {
            return _name;
        }
        return "JumpingRobot";
    }
    public override string GetAbilityIcon()
    {
        if (!String.IsNullOrEmpty(_icon))
        {
            return _icon;
        }
        return "ch_Jump";
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        _abilityUI                      = null;
        _actorEventsController          = null;
        _jumping                        = null;
    }
}
