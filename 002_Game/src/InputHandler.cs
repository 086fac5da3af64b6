/*
 * Each frame checks for Escape and runs back handling: a click sound, then closing the active
 * dialog or, if none closes, the current screen's back action.
 */
using UnityEngine;
using Game.Core;
using Game.Utils;

public class InputHandler : MonoBehaviour 
{
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OnBackClickHandling();
		}
	}

    void OnBackClickHandling() 
    {
        // Back presses are dropped during screen transitions or while the fade overlay is active,
        // so no sound plays then.
        if (MenuContext.CoreGameUI.UIRoot.ScreensManager.InTransition ||
            MenuContext.CoreGameUI.UIRoot.FadeInOutController.gameObject.activeInHierarchy)
            return;

        UISoundsController.instance.PlaySound(UISounds.Click);
        
        if (!MenuContext.CoreGameUI.UIRoot.DialogManager.CloseActiveWindow())
        {
            MenuContext.CoreGameUI.UIRoot.ScreensManager.currentScreen.OnBackPressed();
        }
    }
}
