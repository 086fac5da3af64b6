/*
 * Confirmation popup that shows the player's name, id, level and previous-week activity score
 * before a purchase, then calls the caller's purchase or cancel action. Create instantiates the
 * prefab and Init fills the known fields, starts a scoreboard request whose success or failure
 * callback stops the loading animation, and stores the callbacks. When billing is not yet
 * supported, the buy button is disabled and the popup waits for a billing-supported mail message
 * to enable it. Close unsubscribes and releases the scoreboard request, and both actions close the
 * popup after invoking their callback.
 */
using System;
using BattleMechs.Client.Api.V1.Leagues;
using BattleMechs.Client.Message;
using Game.Core;
using Game.Localization;
using Game.Mail;
using Solvovel.App.Utils.Extensions;
using Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;
using MoneyController = Game.MoneyController;

namespace GameUI
{
    public class AccountDetailsBuyPopup : Window, IMailSubscriber<BillingSupportedMailMessage>
    {
      [SerializeField] private Button _purchaseButton;
      [SerializeField] private GameObject _loadingScoreAnimationObject;
      [SerializeField] private GameObject _preparingBillingAnimationObject;
      [SerializeField] private Text _playerNickname;
      [SerializeField] private Text _playerId;
      [SerializeField] private Text _playerLevel;
      [SerializeField] private Text _playerActivity;
      [SerializeField] private Text _purchaseButtonText;
            
      private const string AccountDetailsBuyPopupPath = "UI/Popups/AccountDetailsBuyPopup";

      private Action _onPurchase;
      private Action _onCancel;
      /// <summary>
      /// Handle of the scoreboard request, passed to SafeRelease when a result arrives and again in
      /// Close.
      /// </summary>
      private Holder _scoreBoardLoadRequest;
        
      #region Instantiate methods
      public static void Create(Action onCancelClick, Action onOkClick)
      {
        AccountDetailsBuyPopup popup = UIUtils.InstantinateElement(AccountDetailsBuyPopupPath).GetComponent<AccountDetailsBuyPopup>();

        if (popup != null)
        {
          // Init takes the callbacks in the reverse order from Create: ok first, then cancel.
          popup.Init(onOkClick, onCancelClick);
        }
      }
        
      private void OnGotScoreboard(ScoreboardEntry scoreboardEntry)
      {
        _scoreBoardLoadRequest.SafeRelease();
        // Only the previous week's score is shown; on failure the field stays empty as Init left
        // it.
        _playerActivity.text = scoreboardEntry.Player.ActivityScores.PreviousWeekScores.ToString();
        _loadingScoreAnimationObject.SetActive(false);
      }

      private void OnFailedRetrievingScoreboard(int status, ResponseError code, ErrorMessage message)
      {
        _scoreBoardLoadRequest.SafeRelease();
        _loadingScoreAnimationObject.SetActive(false);
      }

      private void Init(Action onOkClick, Action onCancelClick)
      {
        _playerNickname.text = Player.name;
        _playerId.text = $"{"ID"}: {Player.battleTag}";
        _playerLevel.text = Player.level.ToString();
        _playerActivity.text = string.Empty;
        
        _loadingScoreAnimationObject.SetActive(true);
        _scoreBoardLoadRequest = MenuContext.LeagueManager.GetScoreboardEntryById(Player.id, OnGotScoreboard, OnFailedRetrievingScoreboard);
        // Callbacks are added with +=, so each Init call appends to any already stored.
        _onCancel += onCancelClick;
        _onPurchase += onOkClick;

        // When billing is already supported no subscription is made and the button keeps its
        // prefab state.
        if (!ApplicationContext.MoneyController.IsSupported())
        {
          MailMessenger.Subscribe<BillingSupportedMailMessage>(this);
          _purchaseButtonText.enabled = false;
          _preparingBillingAnimationObject.SetActive(true);
          _purchaseButton.interactable = false;
        }
      }
      #endregion

      #region Actions
      public void Purchase()
      {
        _onPurchase.SafeInvoke();
        Close();
      }
        
      public void Cancel()
      {
        _onCancel.SafeInvoke();
        Close();
      }
        
      public override void Close()
      {
        // Unsubscribing here covers a popup closed before the billing message ever arrives.
        MailMessenger.Unsubscribe<BillingSupportedMailMessage>(this);
        _scoreBoardLoadRequest.SafeRelease();
        base.Close();
      }

      public void MailReceived(BillingSupportedMailMessage message)
      {
        // The message is needed once, so the popup unsubscribes on the first one.
        MailMessenger.Unsubscribe<BillingSupportedMailMessage>(this);
        _preparingBillingAnimationObject.SetActive(false);
        _purchaseButtonText.enabled = true;
        _purchaseButton.interactable = true;
      }
      #endregion
    }
}
