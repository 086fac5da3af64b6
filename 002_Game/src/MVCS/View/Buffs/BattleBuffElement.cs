/*
 * Icon element for one buff, built from a prefab and given its buff id.
 */
using Solvovel.App.Utils.Extensions;
using UnityEngine;

namespace MVCS.View.Buffs
{
    public class BattleBuffElement:MonoBehaviour
    {
        [SerializeField] private ChangeIconById _icon;
        private const string ElementPrefabPath = "UI/Popups/Buffs/BattleBuffElement";

        /// <summary>
        /// Instantiates the prefab from its resource path and sets the icon before returning, so
        /// callers only need to parent it.
        /// </summary>
        public static BattleBuffElement Create(string buffId)
        {
            var instantiatedElement = UIUtils.InstantinateElement(ElementPrefabPath);
            var element = instantiatedElement.GetComponent<BattleBuffElement>();
            element.SetBuffId(buffId);
            return element;
        }

        private void SetBuffId(string buffId)
        {
            ChangeIconById.ChangeOrDisable(buffId, _icon.gameObject);
        }
    }
}
