/*
 * Wander behaviour. After half a second it moves the bot in one random normalised direction for
 * two seconds, then stops itself. It needs no target and starts its coroutine unconditionally, so
 * Setup must already have supplied a controller.
 */
using System;
using System.Collections;
using Game.Damage;
using UnityEngine;
using Random = UnityEngine.Random;

public class BotBehaviourMoveRandomDirection : BaseBotBehaviour
{
    private IDamageController _targetHealth;

    private IEnumerator _behaviourCoroutine;

    private Transform _transform;
    private float _movementTime = 2;
    private float _movementPreparationTime = 0.5f;

    public override void Start(Action onEnded)
    {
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

        if (_botController == null || !_botController.isBotActive)
        {
            StopBehaviour();
            yield break;
        }
        
        YieldInstruction period = new WaitForSeconds(_movementTime);
        // Each component, the vertical one included, is drawn between -1 and 1, and the vector is
        // then scaled to unit length.
        Vector3 direction = new Vector3(Random.Range(-1, 1f), Random.Range(-1, 1f), Random.Range(-1, 1f));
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
