/*
 * One animated notification row, driven by the Animator triggers "Show" and "Hide". When the hide
 * has finished, it reports itself so the owning panel can destroy it.
 */
using System;
using Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;

public class NotificationBlock : MonoBehaviour 
{
    [SerializeField] private Text _text;
    [SerializeField] private Animator _animator;

    public event Action<NotificationBlock> IsHideAnimationFinishedEvent;

    public void Show()
    {
        _animator.SetTrigger("Show");
    }

    public void Hide()
    {
        _animator.SetTrigger("Hide");
    }

    public void SetText(string text)
    {
        _text.text = text;
    }
    
    /// <summary>
    /// Raises IsHideAnimationFinishedEvent with this block; NotificationPanel waits for this before
    /// destroying the object.
    /// </summary>
    private void OnHideAnimationFinishedEvent()
    {
        IsHideAnimationFinishedEvent.SafeInvoke(this);
    }
}
