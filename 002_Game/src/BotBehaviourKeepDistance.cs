/*
 * Retreat behaviour. It finds the nearest enemy with noise, waits half a second, moves straight
 * away from it for three seconds and then stops itself. With no enemy found, onEnded runs at once
 * and the behaviour never becomes active.
 */
using System;
using System.Collections;
using Game.Damage;
using UnityEngine;

public class BotBehaviourKeepDistance : BaseBotBehaviour
{
    private IDamageController _targetHealth;

    private IEnumerator _behaviourCoroutine;

    private Transform _transform;
    private float _movementTime = 3;
    private float _movementPreparationTime = 0.5f;

    public override void Start(Action onEnded)
    {
        bool isTargetFound = FindNearestEnemy(true);
        if (!isTargetFound)
        {
            if (onEnded != null)
            {
                onEnded();
            }

            return;
        }

        StartBehaviourCoroutine();
        base.Start(onEnded);
    }

    private void StartBehaviourCoroutine()
    {
        _behaviourCoroutine = BehaviourCheckCoroutine();
        _botController.StartCoroutine(_behaviourCoroutine);
    }

    private IEnumerator BehaviourCheckCoroutine()
    {
        yield return new WaitForSeconds(_movementPreparationTime);

        // Rechecked after the wait, because the bot may have been deactivated or the target lost
        // in the meantime.
        if (_botController == null || !_botController.isBotActive || _target == null)
        {
            StopBehaviour();
            yield break;
        }
        
        YieldInstruction period = new WaitForSeconds(_movementTime);
        // The direction is taken once, from the target's position at this moment. It is not
        // updated during the three-second move.
        Vector3 direction = _botController.gameObject.transform.position - _target.position;
        direction.Normalize();
        _botController.MoveToDirection(direction);
        yield return period;
        StopBehaviour();
    }

    public override void StopBehaviour()
    {
        if (!_isActive || _botController == null)
        {
            return;
        }

        _botController.StopCoroutine(_behaviourCoroutine);
        base.StopBehaviour();
    }
}
