/*
 * Fills one player row of the post-combat team list. SetValues writes the name, damage, kills,
 * captured points, hard-currency reward, event reward and squad badge. If neither a profile nor a
 * name is given, the row shows a waiting panel until PlayerClanInfoGot delivers the profile for
 * the same id. Clicking the row opens a clan player popup for non-bot players once a profile is
 * known and the local player's level reaches the clan settings threshold.
 */
using System;
using System.Linq;
using GameUI;
using Game.Core;
using Game.Localization;
using Game.Snapshot;
using UnityEngine;
using UnityEngine.UI;
using PrizeType = BattleMechs.Client.Api.V1.Clans.ClanBonusesType;

namespace GameUI
{
    public class PostCombatTeamMemberElement : BaseInfoPanelElement
    {
        [SerializeField] private Text nameText;
        [SerializeField] private Text damageText;
        [SerializeField] private Text killsText;
        [SerializeField] private Text capturedPointsText;
        [SerializeField] private Text hcRewardText;
        [SerializeField] private Text pumpkinsRewardText;
        [SerializeField] private Image myBack;
        [SerializeField] private GameObject hcRewardIcon;
        [SerializeField] private GameObject pumpkinsRewardIcon;
        [SerializeField] private GameObject pumpkinsRewardPanel;
        [SerializeField] private GameObject _hardRewardPanel;
        [SerializeField] private CanvasGroup clanInfoIcon;
        [SerializeField] private CanvasGroup backImage;
        [SerializeField] private GameObject waitingPanel;
        [SerializeField] private GameObject loadingSign;

        [SerializeField]
        Image _squadMemberIcon;
        [SerializeField]
        Text _squadNumber;
        [SerializeField]
        Color _squadMemberAlly;
        [SerializeField]
        Color _squadMemberEnemy;

        /// <summary>
        /// Set from outside this class. SetHappeningState reads it to choose between the friend and
        /// enemy flags.
        /// </summary>
        public bool IsAlly;

        private string _id;
        private string _store;
        private string _name;
        private ClanPlayerProfileWrapper _playerProfileWrapper;
        private bool _isBot;

        public void SetValues(string id, string store, string name, Color nameColor,
            string damage, string kills, string capturedPoints,
            int hcReward, CurrencyCount happeningReward, 
            bool showBack, bool isPlayer,
            BattleMechs.Client.Api.V1.Clans.PlayerProfile profile,
            int squadNumber = 0,
            bool needReward = true,
            bool needHappeningReward = false)
        {
            _id = id;
            _store = store;
            // An id containing "_BOT" marks a bot. Bots ignore PlayerClanInfoGot and never open
            // the info dialog.
            _isBot = id.IndexOf("_BOT") >= 0;
          
            // The name source is a profile first (with a clan prefix), then the plain name. With
            // neither, the waiting UI is shown and the current _name is written to the text until
            // the profile arrives.
            if (profile != null)
            {
                _name = GetPlayerName(profile);
                _playerProfileWrapper = new ClanPlayerProfileWrapper(_store, profile);
            }
            else if (!String.IsNullOrEmpty(name)) 
            {
                _name = name;
            }
            else
            {
                loadingSign.SetActive(true);
                waitingPanel.SetActive(true);
            }

            nameText.color = nameColor;
            myBack.gameObject.SetActive(isPlayer);
            UIUtils.SetValueToText(nameText, _name);
            UIUtils.SetValueToText(damageText, damage);
            UIUtils.SetValueToText(killsText, kills);
            UIUtils.SetValueToText(capturedPointsText, capturedPoints);

            if (needReward)
            {
                // A zero reward shows a grey "--" and hides the currency icon. When needReward is
                // false the whole hard-currency panel is hidden instead.
                if (hcReward != 0)
                {
                    UIUtils.SetValueToText(hcRewardText, UIUtils.GetFormatedStringForBigValues(hcReward));
                }
                else
                {
                    UIUtils.SetValueToText(hcRewardText, "--");
                    hcRewardText.color = Color.grey;
                    hcRewardIcon.SetActive(false);
                }
            }
            else
            {
                _hardRewardPanel.SetActive(false);
            }

            UpdateHappeningReward(happeningReward, needHappeningReward);

            ShowBack(showBack);

            // The badge follows the sign convention: 0 hides the badge's parent, a positive number
            // uses the ally color, and a negative number uses the enemy color with its absolute
            // value. For example, -2 shows "2" in the enemy color.
            if (squadNumber == 0)
            {
                _squadMemberIcon.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                _squadMemberIcon.transform.parent.gameObject.SetActive(true);
                if (squadNumber > 0)
                {
                    _squadMemberIcon.color = _squadMemberAlly;
                    _squadNumber.text = squadNumber.ToString();
                }
                if (squadNumber < 0)
                {
                    _squadMemberIcon.color = _squadMemberEnemy;
                    _squadNumber.text = Mathf.Abs(squadNumber).ToString();
                }
            }
        }

        private void UpdateHappeningReward(CurrencyCount reward, bool needGachaReward)
        {
            // The panel is shown only when a reward exists and the caller asked for it. When it is
            // hidden, or the count is 0, the text shows a grey "--" and the icon is hidden.
            var isVisible = !reward.IsVoid && needGachaReward;
            pumpkinsRewardPanel.SetActive(isVisible);

            if (isVisible && reward.Count != 0)
            {
                UIUtils.SetValueToText(pumpkinsRewardText, UIUtils.GetFormatedStringForBigValues(reward.Count));
                // The icon is chosen by the currency type's name.
                ChangeIconById.Change(reward.CurrencyType.ToString(), pumpkinsRewardIcon);
            }
            else
            {
                UIUtils.SetValueToText(pumpkinsRewardText, "--");
                pumpkinsRewardText.color = Color.grey;
                pumpkinsRewardIcon.SetActive(false);
            }
        }
        private void ShowBack(bool show)
        {
            if (backImage != null)
            {
                // Alpha is 0.3 when show is true and 0.5 otherwise. Rows without a backImage skip
                // this.
                backImage.alpha = show ? 0.3f : 0.5f;
            }
        }

        public void ShowClanMemberInfoDialog()
        {
            if (!_isBot
                && _playerProfileWrapper != null 
                && Player.level >= ClanController.ClanSettings.PostmatchDetailsAvailableFrom)
            {
                var playerId = _playerProfileWrapper.Player.Id;
                var clanController = MenuContext.ClanController;

                // If the player belongs to the local player's clan, the clan's own member record
                // replaces the stored wrapper. The store value is copied onto it so the popup
                // keeps the same store.
                if (clanController.IsClanMember && clanController.MyClanInstance.IsPlayerClanMember(playerId))
                { 
                    _playerProfileWrapper = clanController.MyClanInstance.GetClanMemberById(playerId);
                    _playerProfileWrapper.Store = _store;
                }

                ClanPlayerBasePopup.Create(_playerProfileWrapper, "PostCombat");
            }
        }

        public void PlayerClanInfoGot(string id, BattleMechs.Client.Api.V1.Clans.PlayerProfile profile)
        {
            if (_isBot)
            {
                return;
            }

            // Profiles for other ids are ignored, so one broadcast can be sent to every row.
            if (_id == id)
            {
                loadingSign.SetActive(false);
                waitingPanel.SetActive(false);

                _name = GetPlayerName(profile);
                UIUtils.SetValueToText(nameText, _name);

                _playerProfileWrapper = new ClanPlayerProfileWrapper(_store, profile);
                // The clan info icon becomes fully opaque only when the same level threshold that
                // ShowClanMemberInfoDialog checks is met.
                if (Player.level >= ClanController.ClanSettings.PostmatchDetailsAvailableFrom)
                {
                    clanInfoIcon.alpha = 1;
                }
            }
        }

        private string GetPlayerName(BattleMechs.Client.Api.V1.Clans.PlayerProfile profile)
        {
            // A player in a clan is shown as "[ABC] Name", where ABC is the clan abbreviation; a
            // player without a clan is shown by name only.
            return profile.Clan != null ? string.Format("[{0}] {1}", profile.Clan.Details.Abbreviation, profile.Player.Name) : profile.Player.Name;
        }

        public void SetHappeningState(bool hasFriendHappeningValues, bool hasEnemyHappeningValues)
        {
            // This overrides the visibility set by UpdateHappeningReward. An ally row follows the
            // friend flag and any other row follows the enemy flag.
            var isVisible = IsAlly && hasFriendHappeningValues || !IsAlly && hasEnemyHappeningValues;
            pumpkinsRewardPanel.SetActive(isVisible);
        }
    }
}
