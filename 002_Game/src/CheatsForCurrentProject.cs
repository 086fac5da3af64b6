/*
 * Debug cheat menu for the game. Awake can show the debug console, and RegisterCheatInUI fills the
 * menu with labelled entries. The entries add or remove currency and XP, start matches on named
 * scenes with one of three prefabs, switch the preferred server, and trigger test pushes, emails,
 * quests and the social UI. Most handlers take a float and pass it on to a Player cheat call.
 * UpgradeAll is the involved path: it tops up both currencies, then links per-item and per-mech
 * upgrade chains into one callback sequence that ends by hiding the loading popup and reloading
 * the player.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using BattleMechs.Cheats.Internal;
using BattleMechs.Client;
using Game.Level;
using Game.Network;
using GameUI;

public class CheatsForCurrentProject : CheatsController
{
    /// <summary>
    /// Префаб матча для ДМ.
    /// </summary>
    public GameObject matchPrefab = null;

    /// <summary>
    /// Префаб матча для одиночки.
    /// </summary>
    public GameObject singlePlayerPrefab = null;

    /// <summary>
    /// Префаб матча для бота.
    /// </summary>
    public GameObject botMatchPrefab = null;
    
    /// <summary>
    /// Название туториал сцены, куда будет переход при нажатии на соответствующую кнопку в чит
    /// юи.
    /// </summary>
    [SerializeField]
    private string _tutorialSceneName = null;

    /// <summary>
    /// Флаг отображения консоли в момент запуска скрипта.
    /// </summary>
    public bool showConsoleOnStart = false;

    /// <summary>
    /// base.Awake runs before the console check, so the controller's own setup is done before the
    /// console may be shown; the console only appears here when showConsoleOnStart is ticked.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        if (showConsoleOnStart)
        {
            ConsoleForDebug.instance.Show(true);
        }
    }

    /// <summary>
    /// Each call adds one menu entry: a label, a handler taking a float, and the float it is
    /// registered with. AddXP is registered twice, with 50e3f and with 100f, so one method serves
    /// both buttons. Entries with a null handler and a trailing true add no action of their own.
    /// </summary>
    protected override void RegisterCheatsInUI()
    {
        RegisterCheatInUI("Show console", ShowConsole, 1f);
        // 100e6f is exactly representable as a float, so AddSC casts it to the int 100000000 with
        // no rounding.
        RegisterCheatInUI("Add 100.000.000 SC", AddSC, 100e6f);
        RegisterCheatInUI("Add 100.000 HC", AddHC, 100e3f);
        RegisterCheatInUI("Add 50 000 XP", AddXP, 50e3f);
        RegisterCheatInUI("Add 100 XP", AddXP, 100f);
        RegisterCheatInUI("Reset", null, 0f, true);
        RegisterCheatInUI("Delete save (Application will be closed)", DeleteSave, 0f);
        RegisterCheatInUI("Upgrade All", UpgradeAll, 0f);
        RegisterCheatInUI("Game", null, 0f, true);
        RegisterCheatInUI("Springfield DeathMatch", SpringfieldDeathMatch, 0f);
        RegisterCheatInUI("Yamantau DeathMatch", YamantauDeathMatch, 0f);
        RegisterCheatInUI("Shenzhen DeathMatch", (param)=>StartMatch(matchPrefab, "Shenzhen"), 0f);
        RegisterCheatInUI("Springfield SinglePlayer", SpringfieldSinglePlayer, 0f);
        RegisterCheatInUI("Yamantau SinglePlayer", YamantauSinglePlayer, 0f);
        RegisterCheatInUI("Shenzhen SinglePlayer", (param) => StartMatch(singlePlayerPrefab, "Shenzhen"), 0f);
        RegisterCheatInUI("Dead_city SinglePlayer", (param) => StartMatch(singlePlayerPrefab, "Dead_city"), 0f);
        RegisterCheatInUI("Dead_city DeathMatch", (param) => StartMatch(matchPrefab, "Dead_city"), 0f);
        RegisterCheatInUI("Springfield BOT", SpringfieldBotMatch, 0f);
        RegisterCheatInUI("Tutorial", Tutorial, 0f);
        
        RegisterCheatInUI("Other", null, 0f, true);
        RegisterCheatInUI("Rename", Rename, 0f);
        RegisterCheatInUI("Send Push", TestSendPush, 0f);
        RegisterCheatInUI("Send Test Email", TestEmailSend, 0f);
        // These four lambdas ignore their argument and write a fixed index from -1 to 2 into
        // NetworkManager.instance.preferredServerIndex, matching the labels' auto, EU, US and
        // ASIA.
        RegisterCheatInUI("Set Auto server [-1]", (param)=> NetworkManager.instance.preferredServerIndex = -1, 0f);
        RegisterCheatInUI("Set Prferred EU server [0]", (param)=> NetworkManager.instance.preferredServerIndex = 0, 0f);
        RegisterCheatInUI("Set Prferred US server [1]", (param) => NetworkManager.instance.preferredServerIndex = 1, 0f);
        RegisterCheatInUI("Set Prferred ASIA server [2]", (param) => NetworkManager.instance.preferredServerIndex = 2, 0f);
        // This overload takes a text function whose result fills {0}, so the label shows the value
        // autorepair would switch to, the negation of the current Player.autoRepair. The click
        // requests that value and only logs success or failure.
        RegisterCheatInUI("Toggle Autorepair to: {0}", () => (!Player.autoRepair).ToString(), (param) => Player.SetAutoRepair(!Player.autoRepair, () =>
            {
                Debug.Log("Autorepair switched to " + Player.autoRepair);
            },
            (PlayerRequestFailInfo fr) =>
            {
                Debug.LogError("Autorepair set failed");
            }), 0f, false);
        // 60 * 60f is 3600 seconds; the removal entry below passes -1 instead of a duration.
        RegisterCheatInUI("Set 60 min to premium time", SetPremiumTime, 60 * 60f);
        RegisterCheatInUI("Remove premium", SetPremiumTime, -1f);
        RegisterCheatInUI("Reset Achievements", ResestAchievements, 0f);
        // These two entries pass a text function and no handler, so they only display the user id
        // and the AppMetr instance identifier.
        RegisterCheatInUI("UserId: {0}", () => Player.id, null, 0f, true);
        RegisterCheatInUI("PixApiUserId: {0}", () => AppMetr.GetInstanceIdentifier(), null, 0f, true);
        RegisterCheatInUI("Social Dashboard", SocialDashboard, 0f);
        RegisterCheatInUI("Garage 2.0", (ignore) => { Application.LoadLevel("Garage2"); }, 0f);
        RegisterCheatInUI("New Day", NewDay, 0f);
        // This handler throws on purpose, as its label warns.
        RegisterCheatInUI("UGP Test (App will be crashed)", param => { throw new Exception("UGP Test"); }, 0f);
        RegisterCheatInUI("RemoveHC", RemoveHC, 0f);
        RegisterCheatInUI("RemoveSC", RemoveSC, 0f);
        RegisterCheatInUI("KillGarage", KillGarage, 0f);

        RegisterCheatInUI("Show Rate Me Popup", ignore => CoreGameUI.ShowRateMePopup(), 0f);
    }

    /// <summary>
    /// The three Add methods truncate the float to int and put it in one of CheatAdd's three slots
    /// (soft money, hard money, then XP), leaving the other two at zero.
    /// </summary>
    private void AddSC(float sc)
    {
        Player.CheatAdd((int)sc, 0, 0);
    }

    private void AddHC(float hc)
    {
        Player.CheatAdd(0, (int)hc, 0);
    }

    private void AddXP(float xp)
    {
        Player.CheatAdd(0, 0, (int)xp);
    }
    
    /// <summary>
    /// Passes the current hard-money balance negated, e.g. 250 becomes -250, so the amount added
    /// offsets the whole balance; RemoveSC does the same for soft money.
    /// </summary>
    private void RemoveHC(float f)
    {
        Player.CheatAdd(0, -Player.hardMoney, 0);
    }

    private void RemoveSC(float f)
    {
        Player.CheatAdd(-Player.softMoney, 0, 0);
    }

    private void DeleteSave(float param)
    {
        // PlayerPrefs.DeleteAll wipes every locally stored preference before the quit request.
        PlayerPrefs.DeleteAll();
        Application.Quit();
        HideCheatWindow();
    }

    /// <summary>
    /// Returns a callback that upgrades one item level by level. UpgradeItem starts the upgrade,
    /// and its success callback calls SkipUpgrade on the item's id. It then builds a fresh chain
    /// and invokes it on CloneNextLevel of that item. Recursion stops and calls finishAction once
    /// the item is null or no longer IsUpgradable, or as soon as either request fails. A failure
    /// therefore ends this item's chain but still continues the overall sequence.
    /// </summary>
    private Action<EquipmentFullInfo> CreateUpgradeItemActionChain(Action finishAction)
    {
        // A null finishAction is replaced by an empty delegate, so every exit path can invoke it
        // without a check.
        finishAction = finishAction ?? delegate { };
        return (EquipmentFullInfo upgradedItem) =>
        {
            if (upgradedItem == null || !upgradedItem.IsUpgradable)
            {
                finishAction.Invoke();
                return;
            }

            Action<EquipmentFullInfo> levelUpAndGoDeeperAction = (eq)=>
            {
                Player.SkipUpgrade(eq.Id,
                    () => {
                        CreateUpgradeItemActionChain(finishAction).Invoke((EquipmentFullInfo)eq.CloneNextLevel());
                    },
                    (prfi)=> {
                        finishAction.Invoke();
                    });
            };

            Player.equipment.UpgradeItem(upgradedItem, levelUpAndGoDeeperAction, (prfi) =>
            {
                finishAction.Invoke();
            });
        };
    }

    /// <summary>
    /// When the id is not found, the given finishAction is returned unchanged, so that item is
    /// simply left out of the sequence.
    /// </summary>
    private Action CreateFullEquipmentUpgradeActionsChain(string equipmentId, Action finishAction)
    {
        EquipmentFullInfo item = Player.equipment.GetEquipmentById(equipmentId);
        if (item == null)
        {
            return finishAction;
        }

        Action action = () => CreateUpgradeItemActionChain(finishAction).Invoke(item);

        return action;
    }

    /// <summary>
    /// Same level-by-level loop as the equipment chain, but each level starts with
    /// Player.garage.UpgradeMech on the mech's id and recurses on the next-level MechFullInfo
    /// clone.
    /// </summary>
    private Action<MechFullInfo> CreateUpgradeMechActionChain(Action finishAction)
    {
        finishAction = finishAction ?? delegate { };
        return (MechFullInfo upgradedMech) =>
        {
            if (upgradedMech == null || !upgradedMech.IsUpgradable)
            {
                finishAction.Invoke();
                return;
            }
                
            Action<MechFullInfo> levelUpAndGoDeeperAction = (mech) =>
            {
                Player.SkipUpgrade(mech.Id,
                        () => {
                            CreateUpgradeMechActionChain(finishAction).Invoke((MechFullInfo)mech.CloneNextLevel());
                        },
                        (prfi) => {
                            finishAction.Invoke();
                        });
            };

            Player.garage.UpgradeMech(upgradedMech.Id, levelUpAndGoDeeperAction, (prfi)=> { finishAction.Invoke();  });
        };
    }

    /// <summary>
    /// A missing mech likewise hands back finishAction unchanged.
    /// </summary>
    private Action CreateFullMechUpgradeActionsChain(string mechId, Action finishAction)
    {
        MechFullInfo mech = Player.garage.GetMechInfoById(mechId);
        if (mech == null)
        {
            return finishAction;
        }

        Action action = () => CreateUpgradeMechActionChain(finishAction).Invoke(mech);

        return action;
    }

    /// <summary>
    /// The sequence is built backwards, because each Create call wraps the action built so far as
    /// its finishAction. Take mech A with items e1 and e2, then mech B with item b1. The run order
    /// is B, b1, A, e2, e1, and the final action (log, hide popup, reload) runs last.
    /// </summary>
    private void UpgradeAll(float param)
    {
        // 1e9f casts exactly to 1000000000, inside int range, and 9999999f is below 2^24, so it
        // also converts without rounding.
        AddSC(1e9f);
        AddHC(9999999f);

        Action upgradeAction = () => { Debug.Log("Finish Upgrades"); CoreGameUI.HideLoadingPopup();  Player.Reload();  };
        foreach (MechFullInfo mech in Player.garage.GetMechsFullInfos())
        {
            // Null entries from GetMechsFullInfos are skipped.
            if (mech == null)
            {
                continue;
            }
            foreach (BattleMechs.Client.Message.SlotsKeyValuePair eq in mech.MountedEquipmentAsSlotsKeyValuePair)
            {
                upgradeAction = CreateFullEquipmentUpgradeActionsChain(eq.value.id, upgradeAction);
            }
            upgradeAction = CreateFullMechUpgradeActionsChain(mech.Id, upgradeAction);
        }
        
        // The popup is shown before the first request starts and is hidden only by the final
        // action at the end of the chain.
        CoreGameUI.ShowLoadingPopup("UPGRADE");
        upgradeAction.Invoke();
    }

    /// <summary>
    /// A null prefab makes the entry do nothing. Otherwise all UI is closed, the scene is loaded,
    /// and the prefab is instantiated in the load callback, so the match object is created only
    /// once the scene load has finished.
    /// </summary>
    private void StartMatch(GameObject currentMatchPrefab, string sceneName)
    {
        if (currentMatchPrefab != null)
        {
            CoreGameUI.CloseAll();
            LevelController.LoadScene(sceneName, -1, () =>
            {
                Instantiate(currentMatchPrefab);
            });
        }
    }

    private void SpringfieldDeathMatch(float param)
    {
        StartMatch(matchPrefab, "Springfield");
    }

    private void YamantauDeathMatch(float param)
    {
        StartMatch(matchPrefab, "Yamantau");
    }
    private void SpringfieldSinglePlayer(float param)
    {
        StartMatch(singlePlayerPrefab, "Springfield");
    }

    private void YamantauSinglePlayer(float param)
    {
        StartMatch(singlePlayerPrefab, "Yamantau");
    }

    private void SpringfieldBotMatch(float param)
    {
        StartMatch(botMatchPrefab, "Springfield");
    }

    /// <summary>
    /// Loads only when a tutorial scene name has been set on the serialized field.
    /// </summary>
    private void Tutorial(float param)
    {
        if (_tutorialSceneName != null)
        {
            LevelController.LoadScene(_tutorialSceneName, -1, null);
        }
    }

    private void TestPaymentParse(float param)
    {
        string base64Receipt = @"ewoJInNpZ25hdHVyZSIgPSAiQXBkeEpkdE53UFUyckE1L2NuM2tJTzFPVGsyNWZlREthMGFhZ3l5UnZlV2xjRmxnbHY2UkY2em5raUJTM3VtOVVjN3BWb2IrUHFaUjJUOHd5VnJITnBsb2YzRFgzSXFET2xXcSs5MGE3WWwrcXJSN0E3ald3dml3NzA4UFMrNjdQeUhSbmhPL0c3YlZxZ1JwRXI2RXVGeWJpVTFGWEFpWEpjNmxzMVlBc3NReEFBQURWekNDQTFNd2dnSTdvQU1DQVFJQ0NHVVVrVTNaV0FTMU1BMEdDU3FHU0liM0RRRUJCUVVBTUg4eEN6QUpCZ05WQkFZVEFsVlRNUk13RVFZRFZRUUtEQXBCY0hCc1pTQkpibU11TVNZd0pBWURWUVFMREIxQmNIQnNaU0JEWlhKMGFXWnBZMkYwYVc5dUlFRjFkR2h2Y21sMGVURXpNREVHQTFVRUF3d3FRWEJ3YkdVZ2FWUjFibVZ6SUZOMGIzSmxJRU5sY25ScFptbGpZWFJwYjI0Z1FYVjBhRzl5YVhSNU1CNFhEVEE1TURZeE5USXlNRFUxTmxvWERURTBNRFl4TkRJeU1EVTFObG93WkRFak1DRUdBMVVFQXd3YVVIVnlZMmhoYzJWU1pXTmxhWEIwUTJWeWRHbG1hV05oZEdVeEd6QVpCZ05WQkFzTUVrRndjR3hsSUdsVWRXNWxjeUJUZEc5eVpURVRNQkVHQTFVRUNnd0tRWEJ3YkdVZ1NXNWpMakVMTUFrR0ExVUVCaE1DVlZNd2daOHdEUVlKS29aSWh2Y05BUUVCQlFBRGdZMEFNSUdKQW9HQkFNclJqRjJjdDRJclNkaVRDaGFJMGc4cHd2L2NtSHM4cC9Sd1YvcnQvOTFYS1ZoTmw0WElCaW1LalFRTmZnSHNEczZ5anUrK0RyS0pFN3VLc3BoTWRkS1lmRkU1ckdYc0FkQkVqQndSSXhleFRldngzSExFRkdBdDFtb0t4NTA5ZGh4dGlJZERnSnYyWWFWczQ5QjB1SnZOZHk2U01xTk5MSHNETHpEUzlvWkhBZ01CQUFHamNqQndNQXdHQTFVZEV3RUIvd1FDTUFBd0h3WURWUjBqQkJnd0ZvQVVOaDNvNHAyQzBnRVl0VEpyRHRkREM1RllRem93RGdZRFZSMFBBUUgvQkFRREFnZUFNQjBHQTFVZERnUVdCQlNwZzRQeUdVakZQaEpYQ0JUTXphTittVjhrOVRBUUJnb3Foa2lHOTJOa0JnVUJCQUlGQURBTkJna3Foa2lHOXcwQkFRVUZBQU9DQVFFQUVhU2JQanRtTjRDL0lCM1FFcEszMlJ4YWNDRFhkVlhBZVZSZVM1RmFaeGMrdDg4cFFQOTNCaUF4dmRXLzNlVFNNR1k1RmJlQVlMM2V0cVA1Z204d3JGb2pYMGlreVZSU3RRKy9BUTBLRWp0cUIwN2tMczlRVWU4Y3pSOFVHZmRNMUV1bVYvVWd2RGQ0TndOWXhMUU1nNFdUUWZna1FRVnk4R1had1ZIZ2JFL1VDNlk3MDUzcEdYQms1MU5QTTN3b3hoZDNnU1JMdlhqK2xvSHNTdGNURXFlOXBCRHBtRzUrc2s0dHcrR0szR01lRU41LytlMVFUOW5wL0tsMW5qK2FCdzdDMHhzeTBiRm5hQWQxY1NTNnhkb3J5L0NVdk02Z3RLc21uT09kcVRlc2JwMGJzOHNuNldxczBDOWRnY3hSSHVPTVoydG04bnBMVW03YXJnT1N6UT09IjsKCSJwdXJjaGFzZS1pbmZvIiA9ICJld29KSW05eWFXZHBibUZzTFhCMWNtTm9ZWE5sTFdSaGRHVXRjSE4wSWlBOUlDSXlNREUwTFRBekxUTXhJREExT2pFMk9qRTVJRUZ0WlhKcFkyRXZURzl6WDBGdVoyVnNaWE1pT3dvSkluQjFjbU5vWVhObExXUmhkR1V0YlhNaUlEMGdJakV6T1RZeU5qZ3hOemt3TURBaU93b0pJbTl5YVdkcGJtRnNMWFJ5WVc1ellXTjBhVzl1TFdsa0lpQTlJQ0k1TmpZek5EQTRNelEwTkNJN0Nna2lZblp5Y3lJZ1BTQWlNUzR4TURVdU1TSTdDZ2tpWVhCd0xXbDBaVzB0YVdRaUlEMGdJalEzTlRjM09EVTBOU0k3Q2draWRISmhibk5oWTNScGIyNHRhV1FpSUQwZ0lqazJOak0wTURnek5EUTBJanNLQ1NKeGRXRnVkR2wwZVNJZ1BTQWlNU0k3Q2draWIzSnBaMmx1WVd3dGNIVnlZMmhoYzJVdFpHRjBaUzF0Y3lJZ1BTQWlNVE01TmpJMk9ERTNPVEF3TUNJN0Nna2lhWFJsYlMxcFpDSWdQU0FpTmpNek5EUTFNRGN6SWpzS0NTSjJaWEp6YVc5dUxXVjRkR1Z5Ym1Gc0xXbGtaVzUwYVdacFpYSWlJRDBnSWpRMk1EZ3dNalkwTlNJN0Nna2ljSEp2WkhWamRDMXBaQ0lnUFNBaWRHOTBaVzFmTlRCZlptOXlYems1T1dNdWFYTnNZVzVrTG5CcGVHOXVhV011WTI5dExtbHdhRzl1WlNJN0Nna2ljSFZ5WTJoaGMyVXRaR0YwWlNJZ1BTQWlNakF4TkMwd015MHpNU0F4TWpveE5qb3hPU0JGZEdNdlIwMVVJanNLQ1NKdmNtbG5hVzVoYkMxd2RYSmphR0Z6WlMxa1lYUmxJaUE5SUNJeU1ERTBMVEF6TFRNeElERXlPakUyT2pFNUlFVjBZeTlIVFZRaU93b0pJbUpwWkNJZ1BTQWlZMjl0TG5CcGVHOXVhV011YVhOc1lXNWtJanNLQ1NKd2RYSmphR0Z6WlMxa1lYUmxMWEJ6ZENJZ1BTQWlNakF4TkMwd015MHpNU0F3TlRveE5qb3hPU0JCYldWeWFXTmhMMHh2YzE5QmJtZGxiR1Z6SWpzS2ZRPT0iOwoJInBvZCIgPSAiOSI7Cgkic2lnbmluZy1zdGF0dXMiID0gIjAiOwp9";

	    string transactionId = AnalyticsUtils.ParseRecieptForTransactionId(base64Receipt);

        Debug.Log("Parsed transaction-id: " + transactionId);
    }

    private void Rename(float param)
    {
        Application.LoadLevel("NickNameInputUI");
    }

    private void ShowConsole(float param)
    {
        ConsoleForDebug.instance.Show(true);
    }

    private void TestSendPush(float param)
    {
        Player.TestSendPush();
    }

    private void TestEmailSend(float param)
    {
        SendEmail.instance.SendEmailWithInfo("Test Email", "Test body text c русскими буквами", "[TEST]");
    }

    private void SetPremiumTime(float seconds)
    {
        Player.CheatSetPremiumTime(seconds);
    }

    private void NewDay(float seconds)
    {
        // Both callbacks only log with the [Quests] prefix; the status, code and message given to
        // the error callback are not used.
        BattleMechs.Client.RestApiClient.QuestResource.cheatNewDay(()=> { Debug.Log("[Quests] New Day Success"); }, (int status, BattleMechs.Client.Message.ResponseError code, BattleMechs.Client.Message.ErrorMessage message)=> { Debug.LogError("[Quests] New Day Failure"); });
    }

    private void KillGarage(float f)
    {
        Player.CheatKillGarage();
    }

    private void ResestAchievements(float v)
    {
    }

    /// <summary>
    /// If the local user is already authenticated, the achievements UI opens. Otherwise this press
    /// only starts authentication and logs the result, so the UI opens on a later press.
    /// </summary>
    private void SocialDashboard(float v)
    {
        if (UnityEngine.Social.localUser.authenticated)
        {
            UnityEngine.Social.ShowAchievementsUI();
        }
        else
        {
            UnityEngine.Social.localUser.Authenticate(success => { Debug.Log("AUTH: " + success); });
        }
        
    }
}
