/*
 * Screen that adds the shared StartMatchScreenPart from the panels container as a child part
 * before base activation.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class BestPilotScreen : UIScreen
    {
        public override void Activate()
        {
            AddChildPart(Game.Core.MenuContext.CoreGameUI.UIRoot.PanelsContainer.Get<StartMatchScreenPart>());
            base.Activate();
        }
    }
}
