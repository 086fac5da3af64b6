/*
 * Reloads the player's light info after each successful purchase reported by MoneyController.
 * Awake subscribes OnProductPurchase to onProductBoughtSuccess, and Destroy removes that same
 * handler.
 */
using UnityEngine;
using Game;
using ClientCommon;
using ClientCommon.DataStructures;
using ClientCommon.Localization;
using BattleMechs.Client.Core;
using BattleMechs.Client.Message;
using BattleMechs.Client;
using GameUI;
using BattleMechs.Client.Api.V1.Mails;
using BattleMechs.Client.Message.Battle;
using BattleMechs.Client.Message.Mail;
using BattleMechs.Client.Message.Market;
using Game.Localization;


public class InboxController : MonoBehaviour
{
    public InboxController()
    {
    }





    void Awake()
    {
        SubscribeOnEvents();
    }

    void Destroy()
    {
        UnsubscribeFromEvents();
    }

    private void SubscribeOnEvents()
    {
        MoneyController.instance.onProductBoughtSuccess += OnProductPurchase;
    }

    private void UnsubscribeFromEvents()
    {
        MoneyController.instance.onProductBoughtSuccess -= OnProductPurchase;
    }

    /// <summary>
    /// The product and the verification response are ignored; every successful purchase triggers
    /// the same reload.
    /// </summary>
    private void OnProductPurchase(MoneyController.Product product, VerifyPurchaseResponse vpr)
    {
        Player.LoadLightInfo();
    }
}
