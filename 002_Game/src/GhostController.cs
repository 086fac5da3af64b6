/*
 * Drives a translucent ghost unit along a chain of GhostNode waypoints. Init applies a node's
 * settings (physics, jump, ability, aim target, shooting and disappear delay) and makes the node's
 * Next the destination. LateUpdate turns the body toward that destination, feeds animator
 * parameters, moves the unit and calls Init again once it is within one unit. The tower aims every
 * frame, and visibility runs a fade-in, optional delay and fade-out that ends in Destroy. Awake
 * must run before Init, because it caches the components and creates the weapon instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Actor;
using UnityEngine;

public class GhostController : MonoBehaviour
{
    /// <summary>
    /// All renderers are tinted through SetColor; the first one supplies the base colour in Awake.
    /// </summary>
    public List<Renderer> rends;
    public Animator _animController;
    public Transform _pivot;
    public Transform _tower;
    public float angle;
    public Transform target;
    public float TimeWhenFinishAppear = 1;
    public float TimeToDisappear = 1;
    /// <summary>
    /// Prefab references are replaced by instances in Awake and paired with weaponMounts by index,
    /// so the mount list needs at least as many entries.
    /// </summary>
    public List<GhostWeapon> weapons = new List<GhostWeapon>();
    public float speed = 2f;
    public float speedAnimCoeefficient = 2f;
    public List<Transform> weaponMounts = new List<Transform>();

    private float _currentSpeed;
    private State _state;
    /// <summary>
    /// Fade clock. For a disappear delay it starts negative, for example -3, and Lerp clamps t to
    /// 0, so alpha stays 1 until the clock passes 0.
    /// </summary>
    private float _timePassed;
    private Color _color;
    private bool _isMoving;
    private bool _isJumping;
    private Transform _targetPosition;
    public float _legsRotationSpeed = 100f;
    /// <summary>
    /// Smoothed leg angle sent to the animator; it follows the real angle by at most
    /// _legsRotationSpeed degrees per second.
    /// </summary>
    private float _angleDiff;
    private GhostNode _targetNode;
    private float _nodeDisappearTime;
    /// <summary>
    /// Returns the point the tower aims at; when null, the tower aims at the current destination.
    /// </summary>
    private Func<Vector3> _targetToAim;
    public float _towerRotationSpeed = 70f;
    private Quaternion _currentRotation;

    private enum State
    {
        Appearing,
        Working,
        Disappearing
    }

    private Vector3 _cachedPlayerpos;

    private Rigidbody _rigidBody;

    /// <summary>
    /// Shader property id shared by all ghosts; the first Awake computes it.
    /// </summary>
    private static int ColorNameId;

    private GhostAbility _ghostAbility;

    private void SetColor(Color col)
    {
        foreach (var rend in rends)
        {
            rend.material.SetColor(ColorNameId, col);
        }
    }

    public void Awake()
    {
        if (ColorNameId == 0)
        {
            ColorNameId = Shader.PropertyToID("_Color");
        }
        _isMoving = false;
        _rigidBody = GetComponent<Rigidbody>();
        _ghostAbility = GetComponent<GhostAbility>();
        if (_tower != null)
        {
            _currentRotation = _tower.transform.rotation;
        }
        
        
        for (int i = 0; i < weapons.Count; i++)
        {
            weapons[i] = Instantiate(weapons[i]);
            weapons[i].transform.SetParent(weaponMounts[i], false);
        }
        
        // The base colour is read before alpha is zeroed, so the fade-in restores the original
        // RGB.
        _color = rends[0].material.GetColor(ColorNameId);
        
        for (int i = 0; i < weapons.Count; i++)
        {
            weapons[i].SetColor(ColorNameId, new Color(0, 0, 0, 0));
        }
        SetColor(new Color(0,0,0,0));
        if (_animController != null)
        {
            // Steps the animator by a tiny time so its pose is evaluated before the first rendered
            // frame.
            _animController.Update(0.001f);
        }
    }

    public void Start()
    {
        _timePassed = 0;
        _state = State.Appearing;
    }

    private void OnDestroy()
    {
        _animController = null;
        _rigidBody = null;
        _ghostAbility = null;
        weapons = null;
        weaponMounts = null;
        rends = null;
        _pivot = null;
        _tower = null;
        target = null;
    }

    public Vector3 CachedPlayerPos()
    {
        if (PlayerActor.instance != null)
        {
            // Aims one unit above the player root; if the player is gone, the last cached position
            // is returned.
            _cachedPlayerpos = PlayerActor.instance.root.transform.position + Vector3.up;
        }
        return _cachedPlayerpos;
    }

    public void Init(GhostNode startNode)
    {
        // A null node is ignored, and the ghost keeps its current settings.
        if (startNode == null)
        {
            return;
        }

        _rigidBody.isKinematic = !startNode.PhysicsEnabled;
        _nodeDisappearTime = startNode.DisappearTime;
        _targetNode = startNode.Next;
        if (_targetNode == null)
        {
            // A node without Next keeps the ghost targeting that same node.
            _targetNode = startNode;
        }
        if (startNode.Target != null)
        {
            _targetToAim = startNode.Target.LastSpawnedGhostPos;
        }
        else if (startNode.TargetPlayer)
        {
            _targetToAim = CachedPlayerPos;
        }
        else
        {
            _targetToAim = null;
        }
        weapons.ForEach(wep =>
        {
            // With TargetPlayer, the weapons aim at the player even when the node also names a
            // Target.
            if (startNode.TargetPlayer)
            {
                wep.SetTarget(CachedPlayerPos);
            }
            else
            {
                wep.SetTarget(_targetToAim);
            }
            wep.SetShooting(startNode.ShootingEnabled);
        });
        // A delay starts at once only while Working; during Appearing, UpdateVisibility applies it
        // after the fade-in.
        if (startNode.DisappearTime > 0 && _state == State.Working)
        {
            _timePassed = -startNode.DisappearTime;
            _state = State.Disappearing;
        }
        // A jump needs physics. The coroutine suspends walking for 2 seconds, while the impulse
        // pushes along the pivot's forward plus up, about 45 degrees when forward is level.
        if (startNode.Jump && startNode.PhysicsEnabled)
        {
            StartCoroutine(JumpCoroutine());
            if (_animController != null)
            {
                _animController.SetFloat("speed", 0);
            }
            _rigidBody.AddForce((_pivot.forward + Vector3.up).normalized * 75, ForceMode.Impulse);
        }

        if (startNode.UseAbility && _ghostAbility != null)
        {
            _ghostAbility.Activate();
        }
        else if(_ghostAbility != null)
        {
            _ghostAbility.Deactivate();
        }

        _targetPosition = _targetNode.transform;
        if (_animController != null)
        {
            if (_targetNode != null)
            {
                _currentSpeed = speed * startNode.SpeedScale;
                _isMoving = true;
                _targetPosition = _targetNode.transform;
            }
            else
            {
                _isMoving = false;
                _animController.SetFloat("speed", 0f);
                _currentSpeed = 0;
                _targetPosition = transform;
            }
        }
    }

    private IEnumerator JumpCoroutine()
    {
        if (_animController != null)
        {
            _animController.SetBool("jump", true);
        }
        _isJumping = true;
        yield return new WaitForSeconds(2);
        if (_animController != null)
        {
            _animController.SetBool("jump", false);
        }
        _isJumping = false;
    }

    private void LookAt(Vector3 position, bool aimWeapons)
    {
        position.y = _tower.transform.position.y;
        var needed =
            Quaternion.LookRotation(position - _tower.transform.position,
                Vector3.up);
        // Limits turning to _towerRotationSpeed degrees per second. For example, at 70 degrees per
        // second and 0.02 seconds a step is 1.4 degrees, so with 14 degrees remaining t is 0.1.
        var t = Mathf.Clamp01(_towerRotationSpeed * Time.deltaTime / Quaternion.Angle(_currentRotation, needed));
        _tower.transform.rotation = Quaternion.Slerp(_currentRotation, needed, t);
        _currentRotation = _tower.transform.rotation;
    }

    private void LateUpdate()
    {
        if (!_isJumping)
        {
            if (_isMoving)
            {
                float angleY = 0;

                // Both vectors are flattened and normalised, so angleY is the unsigned horizontal
                // turn still needed.
                var diff = _targetPosition.position - _pivot.position;
                var forward = _pivot.forward;
                diff.y = 0;
                forward.y = 0;
                diff.Normalize();
                forward.Normalize();
                angleY = Vector3.Angle(diff, forward);

                transform.rotation = Quaternion.Slerp(_pivot.rotation,
                    _pivot.rotation * Quaternion.FromToRotation(forward, diff),
                    Mathf.Clamp01(_legsRotationSpeed * Time.deltaTime / Mathf.Abs(angleY)));
                // Snaps to the target angle when it is within one frame's step; otherwise moves
                // one step toward it.
                if (Mathf.Abs(_angleDiff - angleY) < _legsRotationSpeed * Time.deltaTime)
                {
                    _angleDiff = angleY;
                }
                else
                {
                    _angleDiff += _legsRotationSpeed * Time.deltaTime * Mathf.Sign(angleY - _angleDiff);
                }

                _animController.SetFloat("localAngleY", _angleDiff);

                if ((_targetPosition.position - _pivot.position).magnitude > 1f)
                {
                    // Speed drops with leg misalignment. For example, speed 2, coefficient 2 and a
                    // 45-degree mismatch give 2 × 2 × 135 / 180 = 3.
                    _animController.SetFloat("speed",
                        speedAnimCoeefficient * _currentSpeed * (180f - Mathf.Clamp(Mathf.Abs(angleY - _angleDiff), 0, 180)) /
                        180f);
                    var moveVec = (_targetPosition.position - _pivot.position).normalized * _currentSpeed *
                                  (180f - Mathf.Clamp(Mathf.Abs(angleY - _angleDiff), 0, 180)) / 180f;
                    if (!_rigidBody.isKinematic)
                    {
                        // With physics the step is scaled by 25 as a velocity; kinematic ghosts
                        // move at that velocity scaled by the frame time.
                        _rigidBody.velocity = moveVec * 25f;
                        moveVec.y = 0;
                    }
                    else
                    {
                        transform.position += moveVec * 25f * Time.deltaTime;
                    }
                }
                else
                {
                    // Within one unit the reached node is applied, which makes its Next the new
                    // destination.
                    Init(_targetNode);
                }
            }
        }
        UpdateVisibility();
        UpdateAiming();
    }

    private void UpdateAiming()
    {
        if (_tower == null)
        {
            return;
        }
        if (_targetToAim != null)
        {
            LookAt(_targetToAim(), true);
        }
        else
        {
            LookAt(_targetPosition.position, false);
        }
    }

    private void UpdateVisibility()
    {
        if (_state == State.Appearing)
        {
            _timePassed += Time.deltaTime;
            if (_timePassed <= TimeWhenFinishAppear)
            {
                // With TimeWhenFinishAppear 1, alpha is 0.5 after half a second; the weapons fade
                // here and the body fades below.
                _color.a = Mathf.Lerp(0, 1, _timePassed / TimeWhenFinishAppear);
                weapons.ForEach(wep => wep.SetColor(ColorNameId, _color));
            }
            else
            {
                // Uses the delay of the node last passed to Init.
                if (_nodeDisappearTime > 0)
                {
                    // Uses the delay of the node last passed to Init.
                    _state = State.Disappearing;
                    _timePassed = -_nodeDisappearTime;
                }
                else
                {
                    _state = State.Working;
                }
            }
            SetColor(_color);
        }
        else if (_state == State.Disappearing)
        {
            _timePassed += Time.deltaTime;
            _color.a = Mathf.Lerp(1, 0, _timePassed / TimeToDisappear);
                
            // Destroyed once the fade passes TimeToDisappear; a final colour update still runs
            // this frame.
            if (_timePassed > TimeToDisappear)
            {
                Destroy(gameObject);
            }
            SetColor(_color);
            weapons.ForEach(wep => wep.SetColor(ColorNameId, _color));
        }
    }
}
