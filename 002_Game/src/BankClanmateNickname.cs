/*
 * Fills a Text with the name of the clanmate selected in CoreGameUI when the object starts; with
 * no selection the text keeps its scene value.
 */
using CoreGameUI;
using Game.Core;
using Game.Localization;
using Game.Network;
using UnityEngine;
using BattleMechs.Client.Message;
using GameUI;
using ClientCommons;
using UnityEngine.UI;
using RPCProvider.Interfaces;

public class BankClanmateNickname : MonoBehaviour
{
    [SerializeField]
    private Text _nickname;

    void Start()
    {

        var clanmate = GameUI.CoreGameUI.selectedClanmate;

        if (clanmate != null)
        {
            _nickname.text = clanmate.Player.Name;
        }
    }
}
