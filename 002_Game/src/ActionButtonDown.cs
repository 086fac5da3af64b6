using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A battle button that acts the moment it is pressed (pointer down), not on release.
/// </summary>
public class ActionButtonDown : MonoBehaviour, IPointerDownHandler
{
	public event Action OnClickAction;

	public void OnPointerDown(PointerEventData eventData)
	{
		if (OnClickAction != null)
		{
			OnClickAction();
		}
	}
}
