/*
 * Manages a squad of Facebook friends. It reacts to mail about finished quests, updated invitable
 * friends, and invite rewards, and lets the UI place friends into squad slots. Before the squad is
 * used it resolves each member's Facebook id from the member's invite token by sending app
 * requests. The shared Squad holds the slot state. PrepareDreamSquad sends either one batched
 * request for all members or one request per member, and reports through a single bool callback.
 * Inviter rewards are buffered and shown together in one popup at the end of the frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Game.Core;
using Game.Localization;
using Game.Mail;
using GameUI;
using UnityEngine;
using Facebook.Unity;
using Scripts.Utils;

public class DreamSquadService : Service,
    IMailSubscriber<FacebookInvitableFriendsUpdated>,
    IMailSubscriber<InvitedRewardMessage>,
    IMailSubscriber<InviterRewardMailMessage>,
    IMailSubscriber<QuestFinishedMailMessage>
{
    /// <summary>
    /// Holds the app request that is currently in flight. Each request callback releases it, and so
    /// does End.
    /// </summary>
    private Holder _appRequestHolder;
    /// <summary>
    /// Collects inviter reward messages so that they can be shown together in one
    /// ReferralBonusPopup.
    /// </summary>
    private List<InviterRewardMailMessage> _messages = new List<InviterRewardMailMessage>();
    /// <summary>
    /// Stays non-null once the reward coroutine has started, so later reward messages only join the
    /// buffer and do not start a second coroutine.
    /// </summary>
    private Coroutine _waitForRewardMesssagesCoroutine;

    private const string AppRequestTitle = "fb/friends_squad_request_header";
    private const string AppRequestDesc = "fb/friends_squad_request_text";
    /// <summary>
    /// PlayerPrefs key that holds 1 once the influence announcement popup has been shown, so the
    /// popup appears at most once for this prefs store.
    /// </summary>
    private const string SpendPopupPref = "InfluenceRobotsPopup";
    private const string InfluenceRobotsPopupPrefab = "UI/Popups/InfluenceRobotsPopup";

    public DreamSquad Squad { get; private set; }

    public override void Begin()
    {
    }

    public override void End()
    {
        Holder.SafeRelease(ref _appRequestHolder);
        
        // Stops the pending reward popup coroutine, if one was started, so it cannot run after the
        // service ends.
        if (_waitForRewardMesssagesCoroutine != null)
        {
            ApplicationContext.CoroutineRunner.Stop(_waitForRewardMesssagesCoroutine);
        }
    }

    public void MailReceived(QuestFinishedMailMessage message)
    {
        if (MenuContext.QuestsManager.isDreamSquad(message.Quest))
        {
            // The flag is written before the popup is shown, so a second dream squad quest
            // completion will not show the popup again.
            if (PlayerPrefs.GetInt(SpendPopupPref, 0) == 0)
            {
                PlayerPrefs.SetInt(SpendPopupPref, 1);
                ShowInfluenceAnouncePopup();
            }
        }
    }

    private void ShowInfluenceAnouncePopup()
    {
        var parameters = new UniversalPopupParameters()
        {
            CaptionText = Localization.GetText("fb/dream_squad_complete_header", false),
            MainText = Localization.GetText("fb/dream_squad_complete_text", false),
            HideButton = true,
            DialogType = UniversalPopupParameters.PopupType.Default,
            Buttons = new ButtonForPopupParameters[]
            {
                new ButtonForPopupParameters()
                {
                    Text = Localization.GetText("CLOSE", true)
                },

                new ButtonForPopupParameters()
                {
                    Text = Localization.GetText("mechsShop", true),
                    Decision = ButtonDecisionColor.Good,
                    OnClick = () => { MenuContext.CoreGameUI.UIRoot.ScreensManager.ShowScreen(ScreensManager.Screens.ChangeMech, new Dictionary<string, string>
                        {
                            { "Mode", MVCS.Model.MechShopMode.Shop.ToString()},
                            { "Currency", Price.CurrencyType.INFLUENCE.TypeId}
                        });}
                }
            }
        };

        var popup = UniversalPopup.Create(parameters, InfluenceRobotsPopupPrefab);
        popup.ButtonsContainer.Spacing = 66f;
    }

    public void MailReceived(FacebookInvitableFriendsUpdated message)
    {
        // Rebuilds the squad's candidate list from the invitable friends, filtered by
        // IsNotInDreamSquad so that current members are left out.
        Squad.Apply(MenuContext.FacebookViralService.GetInvitableFriends(IsNotInDreamSquad));
    }

    public void MailReceived(InvitedRewardMessage message)
    {
        FbFriendGiftPopup.Create(message);
    }

    public void MailReceived(InviterRewardMailMessage message)
    {
        // The message is marked processed at once, while the popup that shows it comes later from
        // the coroutine.
        MailMessenger.MarkMessageIsProcessed(message, true);
        _messages.Add(message);
        if (_waitForRewardMesssagesCoroutine == null)
        {
            _waitForRewardMesssagesCoroutine = ApplicationContext.CoroutineRunner.Start(WaitForInviterRewardMessages());
        }
    }

    /// <summary>
    /// Compares the candidate with == against each member's FacebookInfo. It returns true when no
    /// member matches, which includes a squad with no members.
    /// </summary>
    public bool IsNotInDreamSquad(FacebookUserInfo candidate)
    {
        for (var i = 0; i < Squad.Members.Length; ++i)
        {
            if (candidate == Squad.Members[i].FacebookInfo)
            {
                return false;
            }
        }

        return true;
    }

    public void ShowDreamSquadScreen(QuestInfo questInfo, Action onError)
    {
        // The quest is applied to the squad before the login check, so the squad is updated even
        // when the error path is taken.
        Squad.Apply(questInfo);

        // If the Facebook SDK is not initialized or the user is not logged in, onError runs and
        // the screen is not shown.
        if (FB.IsInitialized == false || FB.IsLoggedIn == false)
        {
            onError.SafeInvoke();
            return;
        }

        UIScreen.Show(ScreensManager.Screens.DreamSquad, null);
    }

	public void ShowFriendPopup(int slotIndex)
    {
        InvitableFriendsListPopup.Create(slotIndex);
	}

	public void SelectFriend(int slotIndex, FacebookUserInfo friend)
    {
	    // When the friend already sits in another slot, that slot is cleared first, so the friend
	    // ends up in exactly one slot. For example, a friend in slot 2 picked for slot 0 leaves
	    // slot 2 null and puts the friend in slot 0.
	    if (IsNotInDreamSquad(friend) == false)
	    {
	        var prevSlotIndex = Squad.IndexByInfo(friend);
	        if (prevSlotIndex >= 0)
	        {
	            Squad.Update(prevSlotIndex, null);
	        }
	    }

	    Squad.Update(slotIndex, friend);
	}

    public Collection<IdWithString> GetDreamSquadForSnapshot()
    {
        return Squad.AsParamForServer();
    }

    public void PrepareDreamSquad(Action<bool> onFinish)
    {
        // A player flag chooses between one batched app request and a chain of single-token
        // requests.
        if (Player.DreamSquadApprequestBatchEnabled)
        {
            FetchUserIdsByOneRequest(onFinish);
        }
        else
        {
            FetchUserIds(onFinish);
        }
    }

    public string MyStoreName()
    {
        return Store.GooglePlay.ToString();
    }

    private void FetchUserIdsByOneRequest(Action<bool> onFinish)
    {
        // If every member already has a valid id, the squad is ready and no request is sent.
        if (Squad.IsFullAndValid())
        {
            onFinish.SafeInvoke(true);
            return;
        }

        var list = new List<string>();
        foreach (var member in Squad.Members)
        {
            // An empty slot fails the batch before anything is sent, so the batch path needs every
            // slot filled.
            if (member.FacebookInfo == null)
            {
                onFinish.SafeInvoke(false);
                return;
            }
            list.Add(member.FacebookInfo.InviteToken);
        }

        GetFacebookIds(list,
        ids =>
        {
            // Assumes the returned ids come in the same order as the tokens, so ids[i] becomes the
            // id of member i.
            for (var i = 0; i < Squad.Members.Length; i++)
            {
                Squad.Members[i].FacebookInfo.Id = ids[i];
            }
            onFinish.SafeInvoke(true);
        }, 
        () => { onFinish.SafeInvoke(false); },
        () => { onFinish.SafeInvoke(false); }
        );
    }

    /// <summary>
    /// Works recursively. Each successful request stores one id and calls this method again, until
    /// the squad is full and valid or no member is left without an id. Three members without ids
    /// mean three requests, one after another.
    /// </summary>
    private void FetchUserIds(Action<bool> onFinish)
    {
        if (Squad.IsFullAndValid())
        {
            onFinish.SafeInvoke(true);
            return;
        }

        var candidate = Squad.NextWithoutId();
        // Returns false when the squad is not yet full and valid but no member lacks an id.
        if (candidate == null)
        {
            onFinish.SafeInvoke(false);
            return;
        }

        GetFacebookId(candidate.FacebookInfo.InviteToken, 
        id =>
        {
            candidate.FacebookInfo.Id = id;
            FetchUserIds(onFinish);
        }, 
        () => { onFinish.SafeInvoke(false); }, 
        () => { onFinish.SafeInvoke(false); });
    }

    private void GetFacebookIds(List<string> list, Action<List<string>> onSuccess, Action onFail, Action onCancel)
    {
        // The holder is stored so that End can release it. Each of the three callbacks releases it
        // before passing the result on.
        _appRequestHolder = MenuContext.FacebookViralService.SendAppRequest(list, Localization.GetText(AppRequestDesc, false), Localization.GetText(AppRequestTitle, false),
        (ids) =>
        {
            Holder.SafeRelease(ref _appRequestHolder);
            onSuccess.SafeInvoke(ids);
        },
        () =>
        {
            Holder.SafeRelease(ref _appRequestHolder);
            onFail.SafeInvoke();
        },
        () =>
        {
            Holder.SafeRelease(ref _appRequestHolder);
            onCancel.SafeInvoke();
        });
    }

    private void GetFacebookId(string inviteToken, Action<string> onSuccess, Action onFail, Action onCancel)
    {
        var list = new List<string> { inviteToken };
        GetFacebookIds(list,
        (ids) =>
        {
            // A null or empty result list gives an empty id instead of throwing.
            var id = ids != null && ids.Count > 0 ? ids[0] : string.Empty;
            onSuccess.SafeInvoke(id);
        }, 
        onFail,
        onCancel);
    }

    private IEnumerator WaitForInviterRewardMessages()
    {
        // Waiting until the end of the frame lets reward messages that arrive in the same frame
        // gather before the one popup is created.
        yield return new WaitForEndOfFrame();
        ReferralBonusPopup.Create(_messages);
    }

    public Holder GetReferralList(Action<ReferralInfoMessage> onSuccess, ErrorCallback onError)
    {
        // The request holder goes back to the caller, who owns its release.
        return RestApiClient.ReferralResource.List(onSuccess, onError);
    }
}
