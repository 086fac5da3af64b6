/*
 * Test step that passes when the player's hangar slot count equals slotsCount.
 */
using UnityEngine;

namespace UTests.Actions
{
    [UiTestAction]
    public class CheckSlotCount : BaseAction
    {
        public int slotsCount;

        public override bool OnAction()
        {
            return slotsCount == Player.ServerPlayerData.hangarSlotsCount;
        }
    }
}
