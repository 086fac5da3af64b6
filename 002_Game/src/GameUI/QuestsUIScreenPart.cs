/*
 * Quests screen part whose back button returns to the garage screen.
 */
namespace GameUI
{
    public class QuestsUIScreenPart : BaseUIScreenPart
    {
        public void OnBackClick()
        {
            UIScreen.Show(ScreensManager.Screens.Garage);
        }
    }
}
