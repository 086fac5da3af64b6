/*
 * Declares the laboratory screen as a UIScreen with no behavior of its own; its parameterless
 * constructor only chains to the base constructor.
 */
using BattleMechs.Client.Message;

using Game.Core;
using Game.DataModel;
using Game.Reaction.Loading;
using Game.Resource;
using Game.Social.Achievements.Old;
using Game.ScriptActions;
using Game.Skin;
using Game.UI.Skin;
using GameUI.ResearchCenter;


using Scripts.Utils;

using UnityEngine;
using UnityEngine.UI;

using BaseResourceLoader;

using UI_2.Scripts.Promo;

using Game.Client.Scripting;

namespace GameUI
{
    public class LaboratoryScreen : UIScreen
    {
        public LaboratoryScreen(): base()
        {
        }
    }
}
