/*
 * Shows or hides its own GameObject according to the local player's clan situation. In chat mode,
 * it is visible only while the player has a clan and follows clan updates. Otherwise, it is gated
 * by the minimum clan participant level and waits for a level-up event. Each subscription made in
 * Awake is removed again in OnDestroy.
 */
using Game.Core;
using UnityEngine;

public class HideClanChatButton : MonoBehaviour
{
    [SerializeField]
    private bool IsForChat;

    protected virtual void Awake()
    {
        if (IsForChat)
        {
            // Sets the initial state immediately, then lets OnMyClanUpdated drive visibility,
            // which works because toggleButton's signature fits that event.
            toggleButton(MenuContext.ClanController.MyClanInstance != null, true);
            MenuContext.ClanController.OnMyClanUpdated += toggleButton;
        }
        else
        {
            // Other buttons stay hidden below the minimum clan level and appear once a
            // level-up reaches it.
            if (Player.level >= ClanController.ClanSettings.MinClanParticipantLevel)
            {
                toggleButton(true);
            }
            else
            {
                toggleButton(false);
                // The level-up subscription is made only in this branch, where the level is still
                // too low.
                Player.playerLevelUpEvent += activate;
            }
        }
    }

    void OnDestroy()
    {
        if (IsForChat)
        {
            MenuContext.ClanController.OnMyClanUpdated -= toggleButton;
        }
        else
        {
            // Unsubscribing when no subscription was made is harmless for a C# event.
            Player.playerLevelUpEvent -= activate;
        }
    }

    void activate()
    {
        // Every level-up repeats the check, so the button appears on the first level-up that
        // reaches the minimum.
        if (Player.level >= ClanController.ClanSettings.MinClanParticipantLevel)
        {
            toggleButton(true);
        }
    }

    void toggleButton(bool myClan, bool redraw = false)
    {
        // Only the first argument is used; the visibility of the whole GameObject is what changes.
        this.gameObject.SetActive(myClan);
    }
}
