/*
 * One class serves several quest buttons: the tab given to the constructor is sent with the signal
 * that opens the quests screen.
 */
using BattleMechs.Client.Message;
using Game.Core;
using GameUI;
using UnityEngine;

public class QuestInternalTransition : IInternalTransition
{
    private string _selectedTab;

    public QuestInternalTransition(string tab) {
        _selectedTab = tab;
    }

    public bool IsAvailable { get { return MenuContext.QuestsManager.QuestButtonAccessible; } }
    public int RequiredLevel { get { return Player.serverCustomParamsData.questsAvailableSince; } }

    public void OnClick() {
        MenuContext.ShowQuestsScreenSignal.Dispatch(_selectedTab);
    }
}
