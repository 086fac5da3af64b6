/*
 * Attack behaviour. It picks the nearest enemy with distance noise and points the turret at that
 * enemy's aim point. Then, once a second, it fires weapons in range and steers by the sensor's
 * direction, or else straight away from the target. It ends when the target's DestructedEvent
 * fires, when the sensor reports no collision, or when the target, transform or controller is
 * gone. Every path goes through StopBehaviour.
 */
using System;
using System.Collections;
using Game.Common;
using Game.Damage;
using UnityEngine;

public class BotBehaviourAttackSafe : BaseBotBehaviour
{
    private IDamageController _targetHealth;

    private IEnumerator _behaviourCoroutine;

    private Transform _transform;

    public override void Start(Action onEnded)
    {
        if (_botController == null || !_botController.isBotActive)
        {
            return;
        }

        bool isTargetFound = FindNearestEnemy(true);
        // With no target found, onEnded runs at once and the behaviour never becomes active, so
        // StopBehaviour does nothing for it.
        if (!isTargetFound)
        {
            if (onEnded != null)
            {
                onEnded();
            }

            return;
        }

        // Must be set before base.Start, which calls SubscribeToEvents and hooks _targetHealth.
        _targetHealth = _target.FindIface<IDamageController>();
        _transform = _botController.gameObject.transform;
        _botController.TurretFollowTarget(new Target(_target, true));
        StartBehaviourCoroutine();
        base.Start(onEnded);
    }

    protected override void SubscribeToEvents()
    {
        _targetHealth.DestructedEvent += OnTargetDestructedEvent;
        base.SubscribeToEvents();
    }

    protected override void UnSubscribeFromEvents()
    {
        _targetHealth.DestructedEvent -= OnTargetDestructedEvent;
        base.UnSubscribeFromEvents();
    }

    private void OnTargetDestructedEvent(IDamageController arg1, DamageInfo arg2)
    {
        StopBehaviour();
    }

    private void StartBehaviourCoroutine()
    {
        _behaviourCoroutine = BehaviourCheckCoroutine();
        _botController.StartCoroutine(_behaviourCoroutine);
    }

    private IEnumerator BehaviourCheckCoroutine()
    {
        // The first check comes one second after start, and one WaitForSeconds instance is reused
        // for every later period.
        yield return new WaitForSeconds(1);
        YieldInstruction period = new WaitForSeconds(1);
        while (true)
        {
            if (_target == null || _transform == null || _botController == null)
            {
                StopBehaviour();
                yield break;
            }

            var target = new Target(_target, true);

            BotSensor.SensorDirectionResult sensorResult = BotSensor.GetDirectionToCollisionTarget(_transform.position, _target.position, _botController.traceMask);
            _botController.ShootWeaponInRange(target);

            // Vector from target to bot, so moving along it backs away from the target.
            Vector3 direction = _botController.gameObject.transform.position - target.position;
            direction.Normalize();
            if (sensorResult.isCollisionFound && sensorResult.direction.magnitude > 0)
            {
                _botController.MoveToDirection(sensorResult.direction);
            }
            else
            {
                _botController.MoveToDirection(direction);
            }

            // The shot and the move for this tick are already issued before a no-collision result
            // ends the behaviour.
            if (!sensorResult.isCollisionFound)
            {
                StopBehaviour();
                yield break;
            }

            yield return period;
        }
    }

    public override void StopBehaviour()
    {
        if (!_isActive || _botController == null)
        {
            return;
        }

        // Stopped before base.StopBehaviour, because the base unsubscribe nulls _botController.
        _botController.StopCoroutine(_behaviourCoroutine);
        base.StopBehaviour();
    }
}
