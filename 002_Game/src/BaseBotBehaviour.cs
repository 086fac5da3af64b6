/*
 * Base class for bot behaviours run by a BotMechController. Setup stores the controller. Start
 * marks the behaviour active, keeps the end callback and calls SubscribeToEvents. StopBehaviour
 * unsubscribes and then fires that callback once. Because UnSubscribeFromEvents clears the
 * controller, a stopped instance needs Setup again before it can start. The shared helpers pick a
 * target among the members of Team.next or a capture-zone position in a king-of-the-hill match.
 */
using System;
using Game.Damage;
using Game.Match;
using Game.Team;
using UnityEngine;
using Random = UnityEngine.Random;

public class BaseBotBehaviour
{
    protected BotMechController _botController;
    protected Action _onBehaviourEnded;

    protected bool _isActive;
    protected Mech _target;
    /// <summary>
    /// Upper bound, in world units, of the random amount FindNearestEnemy subtracts from each
    /// distance when noise is asked for.
    /// </summary>
    protected float _noiseDistance = 20;

    public virtual void Setup(BotMechController botController)
    {
        _botController = botController;
    }

    public virtual void Start(Action onEnded)
    {
        _onBehaviourEnded = onEnded;
        _isActive = true;
        SubscribeToEvents();
    }

    public virtual void StopBehaviour()
    {
        // Repeated stops do nothing, because after the first stop _isActive is false and the
        // controller is null.
        if (!_isActive || _botController == null)
        {
            return;
        }

        // Subclass unsubscribe overrides still need their fields here, and the base override nulls
        // _botController, so this runs before the callback.
        UnSubscribeFromEvents();

        if (_isActive && _onBehaviourEnded != null)
        {
            _isActive = false;
            _onBehaviourEnded();
        }
    }

    protected virtual void SubscribeToEvents()
    {
    }

    protected virtual void UnSubscribeFromEvents()
    {
        // Clearing the controller is what makes every later StopBehaviour return early.
        _botController = null;
    }

    /// <summary>
    /// Stores the closest member in _target and returns whether one was found. An empty member list
    /// returns false and leaves _target as it was. With noise, enemies at 30 and 40 units with
    /// draws of 5 and 18 score 25 and 22, so the farther one is picked.
    /// </summary>
    protected bool FindNearestEnemy(bool addNoise)
    {
        float minDistance = float.MaxValue;
        bool isTargetFound = false;
        // Every member is cast to Mech and treated as an enemy.
        var enemies = _botController.mech.Team.next.Members;
        for (int i = 0; i < enemies.Count; i++)
        {
            var teamMember = enemies[i];
            Mech enemy = teamMember as Mech;
            float noise = 0;
            if (addNoise)
            {
                noise = Random.Range(0, _noiseDistance);
            }

            float distance = (enemy.gameObject.transform.position - _botController.gameObject.transform.position).magnitude - noise;
            if (minDistance > distance)
            {
                _target = enemy;
                minDistance = distance;
                isTargetFound = true;
            }
        }

        return isTargetFound;
    }

    protected Vector3 GetRandomBeaconPoint()
    {
        var result = Vector3.zero;
        // Outside a match that implements IKOHMatch there are no beacons, so callers get
        // Vector3.zero.
        IKOHMatch match = Match.instance as IKOHMatch;
        if (match == null)
        {
            return result;
        }

        var beacons = match.kohGame.captureZones;
        if (beacons == null)
        {
            return result;
        }

        // Integer Random.Range excludes its upper bound, so the index runs from 0 to Length - 1.
        int index = Random.Range(0, beacons.Length);
        result = beacons[index].position;
        return result;
    }

    protected Vector3 GetNearestBeaconPoint()
    {
        float minDistance = float.MaxValue;
        var result = Vector3.zero;
        IKOHMatch match = Match.instance as IKOHMatch;
        if (match == null)
        {
            return result;
        }

        var beacons = match.kohGame.captureZones;
        if (beacons == null)
        {
            return result;
        }

        for (int i = 0; i < beacons.Length; i++)
        {
            var captureZone = beacons[i];
            float distance = (_botController.gameObject.transform.position - captureZone.position).magnitude;
            if (distance < minDistance)
            {
                result = captureZone.position;
                minDistance = distance;
            }
        }

        return result;
    }

    protected Vector3 GetNearestUncapturedBeaconPoint()
    {
        float minDistance = float.MaxValue;
        var result = Vector3.zero;
        IKOHMatch match = Match.instance as IKOHMatch;
        if (match == null)
        {
            return result;
        }

        var beacons = match.kohGame.captureZoneControllers;
        if (beacons == null)
        {
            return result;
        }

        for (int i = 0; i < beacons.Length; i++)
        {
            // Ownership is compared with Match.instance.team, not with the bot's own team. If that
            // team owns every zone, the result stays Vector3.zero.
            var captureZone = beacons[i];
            //skip own beacons
            if (Match.instance.team != null && Match.instance.team.index == captureZone.GetTeamOwnerId())
            {
                continue;
            }
            float distance = (_botController.gameObject.transform.position - captureZone.captureZone.position).magnitude;
            if (distance < minDistance)
            {
                result = captureZone.captureZone.position;
                minDistance = distance;
            }
        }

        return result;
    }

    /// <summary>
    /// Position source that follows a mech: its aim point when aimPoint is true, otherwise its
    /// position.
    /// </summary>
    public class Target
    {
        public Target(Mech mech, bool aimPoint)
        {
            _mech = mech;
            _getAimPointPos = aimPoint;
            if (aimPoint)
            {
                _pos = _mech.AimPoint;
            }
            else
            {
                _pos = _mech.position;
            }
        }

        private bool _getAimPointPos;

        private Mech _mech;

        private Vector3 _pos;

        public Vector3 position
        {
            get
            {
                // While the mech compares non-null, the cache is refreshed. Once it compares null,
                // the last known position is returned.
                if (_mech != null)
                {
                    _pos = _getAimPointPos ? _mech.AimPoint : _mech.position;
                }
                return _pos;
            }
        }
    }
}
