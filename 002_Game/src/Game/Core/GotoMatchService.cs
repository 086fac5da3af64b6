/*
 * Offers a "START GAME?" dialog once player data has loaded. Begin shows it right away if Player
 * is already loaded, and otherwise waits for playerLoadedEvent. Pressing START loads the
 * "Springfield" scene and spawns a bot match prefab from Resources.
 */
using GameUI;
using UnityEngine;

namespace Game.Core
{
    public class GotoMatchService : Service
    {
        #region Service
        public override void Begin()
        {
            if (Player.isLoaded)
            {
                WhatAboutNewMatch();
            }
            else
            {
                Player.playerLoadedEvent += WhatAboutNewMatch;
            }
        }

        public override void End()
        {
            // Removing a handler that was never added does nothing, so this is fine even when
            // Begin showed the dialog directly.
            Player.playerLoadedEvent -= WhatAboutNewMatch;
        }
        #endregion

        protected void WhatAboutNewMatch()
        {
            UniversalPopupParameters param = new UniversalPopupParameters();
            param.HideButton = true;
            param.MainText = "START GAME?";
            param.DialogType = UniversalPopupParameters.PopupType.Dialog;
            // Only two buttons: the shared default Cancel and START, which calls Go.
            param.Buttons = new[] { UniversalPopup.DefaultCancelButton, new ButtonForPopupParameters
                {
                    Text = "START",
                    Decision = ButtonDecisionColor.Good,
                    OnClick = Go,
                }
            };
            UniversalPopup.Create(param, null);
        }


        protected void Go()
        {
            // The match prefab is created inside the callback handed to LoadScene rather than
            // immediately.
            ApplicationContext.LevelController.LoadScene("Springfield", -1, () =>
            {
                Object.Instantiate(Resources.Load("Matches/KOHBotMatch"));
            }, "Cheats");
        }
    }
}
