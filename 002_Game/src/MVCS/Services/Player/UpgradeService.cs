using System;
using BattleMechs.Client;
using Game.Core;
using Game.Localization;
using Scripts.Utils;

namespace MVCS.Services.Player {

    /// <summary>
    /// Implements IUpgradeService explicitly over the menu's upgrade controller, adding feedback on
    /// failures. It hides the loading splash, reports a null result and shows a localized error
    /// popup, except when the server reports not enough money. It also decides whether upgrade rush
    /// is open from custom params, premium status, player level and server time.
    /// </summary>
    public class UpgradeService : IUpgradeService  {

        /// <summary>
        /// Localization keys for the error popups shown when a start or skip request fails.
        /// </summary>
        private const string ERROR_UPGRADE_KEY = "error/upgrade";
        private const string ERROR_SKIP_UPGRADE_KEY = "error/skip_upgrade";

        public UpgradeService()
        { }

        /// <summary>
        /// Premium players get rush when Premium20Enabled is set. Otherwise all three checks must
        /// pass: the flag is on, the player level is at least UpgradeRushLevel, and server time is
        /// still before UpgradeRushTo. For example, a rush level of 10, player level 12 and an end
        /// time in the future give true; player level 9 gives false.
        /// </summary>
        bool IUpgradeService.UpgradeRushEnabled
        {
            get
            {
                BattleMechs.Client.Message.CustomParamsMessage customParams = global::Player.CustomParamsData;

                bool premium = customParams.Premium20Enabled;
                if (premium && global::Player.isPremium)
                {
                    return true;
                }

                bool oldEnabled  = customParams.UpgradeRushEnabled;
                bool levelPassed = customParams.UpgradeRushLevel <= global::Player.level;
                bool dateOk      = customParams.UpgradeRushTo > ServerTimeUtils.currentServerTime;

                if (oldEnabled && levelPassed && dateOk)
                {
                    return true;
                }

                return false;
            }
        }

        bool IUpgradeService.IsUpgrading(IUpgradableItem item)
        {
            return MenuContext.UpgradeController.IsUpgrading(item);
        }

        void IUpgradeService.StartUpgrade(IUpgradableItem item, string source, Action<IUpgradableItem> onResult)
        {
            // On success onResult gets the controller's item. On either failure callback it gets
            // null, so callers must handle a null result.
            MenuContext.UpgradeController.StartUpgrade(item, source,
                                                       onResult, delegate(int status, BattleMechs.Client.Message.ResponseError code, BattleMechs.Client.Message.ErrorMessage message)
                                                       {
                                                           onResult(null);
                                                           MenuContext.CoreGameUI.HideLoadingSplash();

                                                           // Not-enough-money failures skip the error popup;
                                                           // the splash is already hidden and onResult already
                                                           // called.
                                                           if (code == BattleMechs.Client.Message.ResponseError.NOT_ENOUGH_MONEY)
                                                           {
                                                               return;
                                                           }

                                                           GameUI.ErrorPopup.Create(
                                                               Localization.GetText(ERROR_UPGRADE_KEY));
                                                       },
                                                       delegate
                                                       {
                                                           onResult(null);
                                                       });
        }

        void IUpgradeService.SkipUpgrade(IUpgradableItem item, string source, Action<IUpgradableItem> onResult)
        {
            // The success path hides the loading splash before passing the item on, so the
            // callback runs with the splash gone.
            MenuContext.UpgradeController.SkipUpgrade(item, source,
                                                      delegate(IUpgradableItem i)
                                                      {
                                                          MenuContext.CoreGameUI.HideLoadingSplash();
                                                          onResult(i);
                                                      }, delegate(int status, BattleMechs.Client.Message.ResponseError code, BattleMechs.Client.Message.ErrorMessage message)
                                                      {
                                                          onResult(null);
                                                          MenuContext.CoreGameUI.HideLoadingSplash();

                                                          if (code == BattleMechs.Client.Message.ResponseError.NOT_ENOUGH_MONEY)
                                                          {
                                                              return;
                                                          }

                                                          GameUI.ErrorPopup.Create(
                                                              Localization.GetText(ERROR_SKIP_UPGRADE_KEY));
                                                      });
        }

        /// <summary>
        /// UpgradeFast is only started, and true returned, when the controller reports
        /// HasOtherUpgrade for the item; otherwise nothing happens and false is returned.
        /// </summary>
        bool IUpgradeService.TryToUpgradeFast(IUpgradableItem item)
        {
            if (MenuContext.UpgradeController.HasOtherUpgrade(item))
            {
                MenuContext.UpgradeController.UpgradeFast(item);
                return true;
            }

            return false;
        }
    }
}
