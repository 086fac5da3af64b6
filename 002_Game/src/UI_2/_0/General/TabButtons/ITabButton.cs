using System;

namespace UI_2._0.General.TabButtons
{
    public interface ITabButton
    {

        /// <summary>
        /// Состояние кнопки
        /// </summary>
        TabButtonState State { get; }

        /// <summary>
        /// Индекс на котором стоит кнопка
        /// </summary>
        int Index { get; }

        /// <summary>
        /// Вызывается когда кнопку нажали
        /// </summary>
        event Action<int> OnClicked;

        /// <summary>
        /// Первоначальная настройка кнопки 
        /// </summary>
        /// <param name="settings">Настройки кнопки</param>
        void Setup(TabWidgetSettings.TabSettings settings, bool localizeStrings);
        /// <summary>
        /// Выбрать кнопку
        /// </summary>
        void Select();

        /// <summary>
        /// Отменить кнопку
        /// </summary>
        void Unselect();

        /// <summary>
        /// Отключить кнопку
        /// </summary>
        void Disable();

        /// <summary>
        /// Уничтожить ссылки на кнопку для появления новой
        /// </summary>
        void Destroy();

        /// <summary>
        /// Перевести кнопку в состояние загрузки
        /// </summary>
        void ShowLoading();

        /// <summary>
        /// These two settings sit outside State: no TabButtonState value covers interactability or
        /// transparency.
        /// </summary>
        void SetInteractable(bool interactable);

        void SetTransparent(bool isLocked);

    }

    /// <summary>
    /// No values are given explicitly, so Unselected is 0 and is also default(TabButtonState).
    /// </summary>
    public enum TabButtonState
    {
        Unselected,
        Selected,
        Disabled,
        Loading
    }
}
