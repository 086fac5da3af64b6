/*
 * Event-system raycaster that lets pointer events reach 3D colliders. For each pointer it casts
 * one physics ray through the event camera, limited by distance and layer mask. It appends the
 * nearest hit, if there is one, as a single RaycastResult. Awake fills in a missing camera and a
 * zero distance.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

namespace Game.UI
{
  [AddComponentMenu("Game/UI/Input/Physics Raycaster")]
  public class PhysicsRaycaster : BaseRaycaster
  {
    [SerializeField]
    int _depth;

    [SerializeField]
    Camera _eventCamera;

    [SerializeField]
    float _raycastDistance;

    [SerializeField]
    LayerMask _eventMask;

    protected PhysicsRaycaster()
    {
    }

    public override Camera eventCamera
    {
      get
      {
        return _eventCamera;
      }
    }

    public virtual int depth
    {
      get
      {
        return _depth;
      }
    }

    public LayerMask eventMask
    {
      get
      {
        return _eventMask;
      }
      set
      {
        _eventMask = value;
      }
    }

    public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
    {
      Ray ray;

      // With no camera, the ray starts at the raw screen position used as world coordinates and
      // points along +Z.
      if (eventCamera != null)
      {
        ray = eventCamera.ScreenPointToRay(eventData.position);
      }
      else
      {
        ray = new Ray(eventData.position, Vector3.forward);
      }

      RaycastHit hit;
      // Physics.Raycast returns only the nearest hit, so each pointer adds at most one result.
      if (Physics.Raycast(ray, out hit, _raycastDistance, _eventMask))
      {
        eventData.worldPosition = hit.point;
        eventData.worldNormal = hit.normal;

        resultAppendList.Add(new RaycastResult()
        {
          gameObject = hit.collider.gameObject,
          module = this,
          distance = hit.distance,
          index = resultAppendList.Count,
        });
      }
    }

    protected override void Awake()
    {
      base.Awake();

      if (_eventCamera == null)
      {
        _eventCamera = GetComponent<Camera>();
      }

      // A distance at or near zero becomes the camera's clip range. For example, near 0.3 and far
      // 1000 give 999.7. Without a camera the distance stays as set.
      if (_raycastDistance < 0.00001f && _eventCamera != null)
      {
        _raycastDistance = (_eventCamera.farClipPlane - _eventCamera.nearClipPlane);
      }
    }

    protected override void OnDestroy()
    {
      base.OnDestroy();
      _eventCamera = null;
    }
  }
}
