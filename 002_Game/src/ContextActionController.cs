/*
 * Keeps a registry of button actions grouped by the type of target they act on, and returns the
 * ones that apply to a given target, sorted by weight. The registry fills itself the first time
 * ActionsFor runs on an empty dictionary. Warm makes sure a list exists for a type,
 * RegContextAction then appends to it, and ActionsFor filters that type's list with IsAllowed
 * before ordering by ActionWeight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Players;
using ContextActions;
using Game.Core;

public class ContextActionController : Service
{
    /// <summary>
    /// Values are untyped lists because each key holds ButtonAction&lt;T&gt; for a different T;
    /// ActionsFor casts entries back using the same T that chose the key.
    /// </summary>
    private Dictionary<Type, List<Object>> _actions = new Dictionary<Type, List<object>>();

    public override void Begin()
    {
    }

    public override void End()
    {
    }

    private void RegisterAll()
    {
        RegContextAction(new CancelInviteAction());
        RegContextAction(new CancelInviteForPlayerAction());
        RegContextAction(new SendInviteAction());
        RegContextAction(new CancelRequestAction());
        RegContextAction(new CancelRequestForPlayerAction());
        RegContextAction(new CancelRequestForClanAction());
        RegContextAction(new SendRequestAction());
        RegContextAction(new SendRequestForPlayerAction());
        RegContextAction(new RejectRequestAction());
        RegContextAction(new RejectRequestForPlayerAction());
        RegContextAction(new AcceptRequestAction());
        RegContextAction(new AcceptRequestForPlayerAction());
        RegContextAction(new RejectInviteAction());
        RegContextAction(new RejectInviteForClanAction());
        RegContextAction(new AcceptInviteAction());
        RegContextAction(new AcceptInviteForClanAction());
        RegContextAction(new MakeLeaderAction());
        RegContextAction(new KickMemberFromClan());
        RegContextAction(new DegradeMemberAction());
        RegContextAction(new PromoteMemberAction());
        RegContextAction(new SendPresentAction());
        RegContextAction(new ClanIsFull());
        RegContextAction(new MinRatingLabel());
        RegContextAction(new NotFullfillsClanRequirements());
        RegContextAction(new ProfileMemberOnPlayerInviteToClanAction());
        RegContextAction(new ProfileMemberOnPlayerRequestToClanAction());
        RegContextAction(new InvitePlayerToSquad());
        RegContextAction(new Loading());
    }

    private void Warm<T>()
    {
        List<Object> _;
        // TryGetValue leaves the out value null when the key is missing, and only then is a new
        // list stored.
        _actions.TryGetValue(typeof(T), out _);
        if (_ == null)
            _actions[typeof(T)] = new List<Object>();
    }

    private void RegContextAction<T>(ButtonAction<T> action)
    {
        Warm<T>();
        _actions[typeof(T)].Add(action);
    }

    public List<ButtonAction<T>> ActionsFor<T>(T target)
    {
        // Registration is lazy because Begin does nothing, so the first call of any type pays for
        // building the whole table.
        if (_actions.Count == 0)
            RegisterAll();
        var result = new List<ButtonAction<T>>();
        // The indexer throws KeyNotFoundException for a T with no registered action.
        var actions = _actions[typeof(T)];
        for (var i = 0; i < actions.Count; i++)
        {
            var action = actions[i] as ButtonAction<T>;
            if (action != null && action.IsAllowed(target))
                result.Add(action);
        }
        // OrderBy is a stable sort, so actions with equal ActionWeight stay in registration order.
        result = result.OrderBy(x => x.ActionWeight).ToList();
        return result;
    }
}
