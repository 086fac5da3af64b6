/*
 * Holds tunable timing and motion settings for workshop reward bubbles as an asset: the bubble
 * items read the lifetime, and the bubble widget reads the offset, transition time and easing.
 */
using DG.Tweening;
using UnityEngine;

namespace MVCS.View.Workshop.Widgets {
  public class WorkshopBubbleAnimationParams : ScriptableObject {
    [Header("Величина смещения при появлении")]
    public Vector2 PositionDelta = new Vector2(0, 110);
         
    [Header("Время жизни элемента (включая появление) (sec.)")]
    public float TTL;
    
    [Header("Время появления элемента (sec.)")]
    public float TransitionTime;

    [Header("Тип кривой появления")]
    public Ease Easing = Ease.InOutBack;
    
    [Header("Время между двумя сборами наград при котором они объединятся в один запрос (sec.)")]
    public float RequestThreshold = 0.5f;
  }
}
