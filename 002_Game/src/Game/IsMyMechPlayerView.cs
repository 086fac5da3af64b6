using UnityEngine;

namespace Game
{
    /// <summary>
    /// Этот компонент должен навешиваться на эффекты которые появляются только у собственного меха
    /// (Например, полоска upShield), эффект сам выключается, если игрок наблюдает за другим мехом
    /// </summary>
    public class IsMyMechPlayerView : MonoBehaviour
    {
        /// <summary>
        /// Мех эффекта
        /// </summary>
        Actor.IActor _myActor;

        /// <summary>
        /// Подписка на событие смены наблюдаемого меха, проверка на то, наш ли мех
        /// </summary>
        void Awake()
        {
            // Searches this object and its parents for the owning actor.
            _myActor = GetComponentInParent<Actor.IActor>();
            Actor.PlayerActor.InstanceChangedEvent += OnPlayerActorChanged;
            // Applies the current state right away instead of waiting for the first change.
            OnPlayerActorChanged( Actor.PlayerActor.instance );
        }

        /// <summary>
        /// Отписка от события
        /// </summary>
        void OnDestroy()
        {
            Actor.PlayerActor.InstanceChangedEvent -= OnPlayerActorChanged;
        }

        /// <summary>
        /// Готовый обработчик события, который можно вызывать в любой момент
        /// </summary>
        private void OnPlayerActorChanged( Actor.IActor player )
        {
            // The handler stays subscribed while the object is inactive, so it can switch the
            // object back on when the watched mech becomes this one again.
            gameObject.SetActive( _myActor == player );
        }
    }
}
