/*
 * Pops up a notice each time the resurrection service reports a resurrected mech. It shows the
 * token icon, the token difference, the mech's level and its rank-colored name, then fires the
 * show trigger. Initialize reactivates the object and registers the listener, which the base
 * OnDestroy disposes.
 */
using Game.Core;
using Game.Utils;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Battle.Resurrection
{
    public class ResurrectionNotificationPanel : ResurrectionDependentHudProvider
    {
        [SerializeField] private Text _level;
        [SerializeField] private Text _name;
        [SerializeField] private Text _currency;
        
        [SerializeField] private Animator _animator;

        [SerializeField] private Image _currencyIcon;

        private const string TokenKey = "Token";
        
        [SerializeField] private string _trigger = "ShowNotification";
        
        protected override void Initialize()
        {
            // Reactivates the object, since the base Start hides it when the service starts out
            // disabled.
            gameObject.SetActive(true);
            MatchContext.ResurrectionService.OnMechResurrected.MapListener(OnMechResurrected).DisposeWith(this);
        }

        private void OnMechResurrected(MechDataWrapper mechData, long tokenDiff)
        {
            // Sets the icon from the "Token" key before the panel animates in.
            ChangeIconById.Change(TokenKey, _currencyIcon.gameObject);
            _currency.text = tokenDiff.ToString();
            _level.text = mechData.DisplayLevel.ToString();
            _name.text = PromotionUtils.GetRankNameColorizedString(mechData.Rank, mechData.Name);
            _animator.SetTrigger(_trigger);
        }

    }
}
