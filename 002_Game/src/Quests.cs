/*
 * Keeps a static client-side cache of the player's quests, together with the skip price, free-skip
 * count and limits. It is filled from REST list, finish and skip responses, garage and badge
 * messages, and battle results. Every list change goes through apply, which refreshes badges,
 * replaces or merges entries, re-sorts with Compare and raises OnListUpdated. The viewed mark is
 * stored in PlayerPrefs as a millisecond time that hasChanges, isViewed and isNew compare against.
 * Cached numbers start at -1, meaning unknown, and Reset puts them back there.
 */
using Game.Core;
using System;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Game.Logger;
using UnityEngine;

public static class Quests
{
    /// <summary>
    /// PlayerPrefs key under which the last viewed modification time is kept as a decimal string.
    /// </summary>
    private const string _lastModificationViewed = "quest_last_modification_viewed";

    public static event Action OnUsedLastFreeSkip;

    public static event Action OnSkipPriceChanged;

    public static event Action<List<QuestInfo>> OnListUpdated;

    public static event Action<string> OnQuestCompletedByAction;

    private static List<QuestInfo> _cachedQuests = new List<QuestInfo>();

    /// <summary>
    /// Server-announced time of the latest quest change; it stays -1 until a garage or badge
    /// message arrives, which keeps actual() false.
    /// </summary>
    private static long _cachedLastQuestModificationTime = -1;

    /// <summary>
    /// Stays -1 until a quest list or end result sets it; applyNewFreeSkips compares new values
    /// against this one.
    /// </summary>
    private static int _cachedFreeSkips = -1;

    /// <summary>
    /// Shared fallback price, used by skipPrice when a quest carries 0.
    /// </summary>
    private static int _cachedSkipPrice = -1;

    private static int _cachedMaxQuestAdditionalCount = -1;

    private static int _cachedMaxQuestFreeSkips = -1;

    /// <summary>
    /// Runs once, on first use of Quests, so every REST response after that is scanned for
    /// completed quest ids.
    /// </summary>
    static Quests()
    {
        RestApiClient.SubscribeToResponse(response => checkCompletedQuests(response));
    }

    public static long LastModificationViewed
    {
        // Defaults to "0" when nothing is stored, so any quest with a positive time counts as
        // changed and new; Int64.Parse throws if the stored text is not a number.
        get { return Int64.Parse(PlayerPrefs.GetString(_lastModificationViewed, "0")); }
    }
    public static long LastModificationTime
    {
        // Takes the larger of the server time and the newest cached quest, so changes already
        // present in the cache still register when the server value lags.
        get { return Math.Max(_cachedLastQuestModificationTime, LastModificationTimeInCachedQuests); }
    }
    public static long LastModificationTimeInCachedQuests
    {
        get
        {
            // Starts at 0, so an empty or null cache yields 0.
            long maxModificationTime = 0;
            if (_cachedQuests != null)
            {
                foreach (var quest in _cachedQuests)
                    maxModificationTime = Math.Max(maxModificationTime, quest.modificationMillis);
            }
            return maxModificationTime;
        }
    }
    public static bool QuestButtonAccessible
    {
        // False until server custom params arrive; after that it is open once the player level
        // reaches the configured threshold.
        get { return (Player.serverCustomParamsData != null) ? (Player.level >= Player.serverCustomParamsData.questsAvailableSince) : false;}
    }

    public static bool QuestsButtonVisible
    {
        get { return (Player.serverCustomParamsData != null) ? !Player.serverCustomParamsData.notShowQuestsButton : false; }
    }

    public static int FreeSkips
    {
        get { return _cachedFreeSkips; }
    }

    public static int SkipsPerDay
    {
        get { return _cachedMaxQuestFreeSkips; }
    }

    public static int QuestsCapacity
    {
        get { return _cachedMaxQuestAdditionalCount; }
    }
    
    public static void markAsViewed()
    {
        // Stores the combined time, so every quest modified at or before it now reads as viewed.
        PlayerPrefs.SetString(_lastModificationViewed, LastModificationTime.ToString());
    }

    public static void clearMark()
    {
        PlayerPrefs.DeleteKey(_lastModificationViewed);
    }

    public static void list(Action<List<QuestInfo>> onSuccess, ErrorCallback onError)
    {
        // Serves the cache without a request only when actual() holds; otherwise fetch asks the
        // server and refreshes the cache.
        if (actual())
        {
            onSuccess(_cachedQuests);
        }
        else
        {
            fetch(onSuccess, onError);
        }
    }

    public static void finish(string questId, Action<QuestInfo> onSuccess, ErrorCallback onError)
    {
        // Looked up before the request because the success handler removes it from the cache; for
        // an uncached id this is null, and onSuccess receives that null.
        var finishedQuest = find(questId);
        RestApiClient.QuestResource.Finish(questId, result =>
        {
            // The finished quest is dropped before the result's quests are merged, so it stays
            // only if the result lists it again.
            Player.Apply(result);
            remove(questId);
            apply(result);
            onSuccess(finishedQuest);
        }, onError);
    }

    public static void skip(string questId, Action<List<QuestInfo>> onSuccess, ErrorCallback onError)
    {
        // The string names the screen the skip came from; onSuccess gets the server's quest list
        // rather than the cache.
        RestApiClient.QuestResource.Skip(questId, "quests_screen", result =>
        {
            Player.Apply(result);
            remove(questId);
            apply(result);
            onSuccess(result.quests);
        }, onError);
    }

    public static void finish(QuestInfo quest, Action<QuestInfo> onSuccess, ErrorCallback onError)
    {
        finish(quest.id, onSuccess, onError);
    }

    public static bool hasChanges()
    {
        // True when any known change is newer than the stored mark; for example, a mark of 1000
        // and a quest modified at 1500 gives true.
        return LastModificationTime > LastModificationViewed;
    }

    private static QuestInfo find(string id)
    {
        return _cachedQuests.Find(q => q.id == id);
    }

    /// <summary>
    /// Clears the cache and deletes the stored mark, but raises no events.
    /// </summary>
    public static void Reset()
    {
        _cachedQuests.Clear();
        _cachedLastQuestModificationTime = -1;
        _cachedFreeSkips = -1;
        _cachedSkipPrice = -1;
        _cachedMaxQuestAdditionalCount = -1;
        _cachedMaxQuestFreeSkips = -1;
        clearMark();
    }

    /// <summary>
    /// Replaces the cache on success; on error it only drops its holder and reports nothing.
    /// </summary>
    public static void immediatelyFetch()
    {
        Holder listHolder = null;
        listHolder = RestApiClient.QuestResource.List(list => 
        {
            listHolder = null;
            apply(list, true);
        },
            (status, code, message) =>
            {
                listHolder = null;
            });

    }

    public static bool isViewed(QuestInfo quest)
    {
        return quest.modificationMillis <= LastModificationViewed;
    }

    public static bool isViewed(string questId)
    {
        var quest = find(questId);
        if (quest != null)
            return isViewed(quest);
        // An uncached id counts as viewed, while isNew and isCompleted report true for it and
        // skipPrice returns -1.
        return true;
    }

    public static bool isNew(QuestInfo quest)
    {
        // Compares creation time, so a quest created before the mark but modified after it is
        // unviewed but not new.
        return quest.createTime > LastModificationViewed;
    }

    public static bool isNew(string questId)
    {
        var quest = find(questId);
        if (quest != null)
            return isNew(quest);
        return true;
    }

    public static bool hasTutorial(QuestInfo quest)
    {
        return quest.highlights != null && quest.highlights.Count > 0;
    }

    public static bool isCompleted(QuestInfo quest)
    {
        // Complete once progress reaches the target, for example 5 of 5 or 6 of 5.
        return quest.current >= quest.target;
    }

    public static bool isCompleted(string questId)
    {
        var quest = find(questId);
        if (quest != null)
            return isCompleted(quest);
        return true;
    }

    public static int skipPrice(QuestInfo quest)
    {
        // A per-quest price of 0 falls back to the shared price, which is still -1 when that is
        // unknown.
        return quest.skipPrice == 0 ? _cachedSkipPrice : quest.skipPrice;
    }

    public static int skipPrice(string questId)
    {
        var quest = find(questId);
        if (quest != null)
            return skipPrice(quest);
        return -1;
    }

    public static void apply(GarageMessage message)
    {
        Debug.Log("[Quests] apply garage message");
        // The server time is overwritten even if it is smaller; the limits change only when custom
        // params are present.
        _cachedLastQuestModificationTime = message.lastQuestModificationTime;

        if (message.customParamsMessage != null)
        {
            _cachedMaxQuestAdditionalCount = message.customParamsMessage.maxQuestAdditionalCount;
            _cachedMaxQuestFreeSkips = message.customParamsMessage.maxQuestFreeSkips;
        }
    }

    public static void apply(BattleResultInfo result)
    {
        Debug.Log("[Quests] apply BattleResultInfo: " + result);
        // Battle results merge their affected quests into the cache instead of replacing it.
        if (result.affectedQuests != null)
        {
            apply(result.affectedQuests, false);
        }
    }

    public static void apply(QuestEndResult res)
    {
        Debug.Log("[Quests] apply QuestEndResult: " + res);
        // Skip data is stored before the merge, so OnListUpdated listeners already see the new
        // values.
        applyNewSkipPrice(res.skipPrice);
        applyNewFreeSkips(res.freeSkips);
        apply(res.quests, false);
    }

    public static void apply(BadgeResponseMessage res)
    {
        Debug.Log("[Quests] apply BadgeResponseMessage: " + res);
        _cachedLastQuestModificationTime = res.lastQuestModificationTime;
    }

    public static bool actual()
    {
        // Current only if the server time is positive and no newer than the newest cached quest: a
        // server time of 2000 against a newest quest of 1800 forces a refetch, while 2000 against
        // 2000 does not.
        return _cachedLastQuestModificationTime > 0 && (!(_cachedLastQuestModificationTime > LastModificationTimeInCachedQuests));
    }

    private static void apply(List<QuestInfo> quests, bool replaceAll)
    {
        // Badges refresh on every list change, even one that adds nothing; the type test also
        // filters out a missing controller.
        var badgeUpdateService = App.Instance.FindController<BadgesUpdateService>();
        if (badgeUpdateService is BadgesUpdateService)
        {
            badgeUpdateService.ForceUpdate();
        }
        if (replaceAll)
        {
            // The same list instance is refilled, so references handed out earlier through
            // onSuccess or OnListUpdated see the new contents.
            _cachedQuests.Clear();
            _cachedQuests.AddRange(quests);
            _cachedQuests.Sort(Compare);
            if (OnListUpdated != null)
                OnListUpdated(_cachedQuests);
        }
        else
        {
            // Merging replaces by id, so each id stays unique as long as the incoming list has no
            // repeats.
            if (quests != null && quests.Count > 0)
            {
                foreach (QuestInfo quest in quests)
                {
                    replaceOrAddQuest(quest);
                }
            }
            // Re-sorted because replaced quests are appended at the end.
            _cachedQuests.Sort(Compare);
            if (OnListUpdated != null)
                OnListUpdated(_cachedQuests);
        }
    }

    private static void apply(QuestList questsList, bool replaceAll)
    {
        // Skip data is applied first, and the quest list then replaces the whole cache.
        applyNewSkipPrice(questsList.skipPrice);
        applyNewFreeSkips(questsList.freeSkips);
        apply(questsList.quests, true);
    }

    private static void fetch(Action<List<QuestInfo>> onSuccess, ErrorCallback onError)
    {
        // onSuccess receives the sorted cache, not the raw server list.
        RestApiClient.QuestResource.List(list =>
        {
            apply(list, true);
            onSuccess(_cachedQuests);
        },
        onError);
    }

    private static bool remove(string questId)
    {
        // Removes only the first match and reports whether one was found.
        int indx = _cachedQuests.FindIndex(q => q.id == questId);
        if (indx >= 0)
        {
            _cachedQuests.RemoveAt(indx);
            return true;
        }
        return false;
    }

    private static void replaceOrAddQuest(QuestInfo newQuest)
    {
        remove(newQuest.id);
        _cachedQuests.Add(newQuest);
    }

    private static void applyNewSkipPrice(int val)
    {
        // The event fires only on an actual change and only if someone listens; the value is
        // stored either way.
        if (_cachedSkipPrice != val && OnSkipPriceChanged != null)
        {
            _cachedSkipPrice = val;
            OnSkipPriceChanged();
        }
        else
        {
            _cachedSkipPrice = val;
        }
    }

    private static void applyNewFreeSkips(int val)
    {
        // Fires only when a positive count drops to zero or below, for example 1 to 0; starting
        // from -1 (unknown) it never fires.
        if (_cachedFreeSkips > 0 && val <= 0 && OnUsedLastFreeSkip != null)
        {
            _cachedFreeSkips = val;
            OnUsedLastFreeSkip();
        }
        else
        {
            _cachedFreeSkips = val;
        }
    }

    private static void checkCompletedQuests(AbstractMessage response)
    {
        // With no listeners or no ids, there is nothing to report.
        if (OnQuestCompletedByAction == null || response == null || response.completedQuests == null || response.completedQuests.Count == 0)
            return;
        foreach (var questId in response.completedQuests)
        {
            OnQuestCompletedByAction(questId);
        }
    }

	/// <summary>
	/// Sort order: quests with tutorial highlights first, then completed before uncompleted, then
	/// higher sortWeight first.
	/// </summary>
	public static int Compare(QuestInfo x, QuestInfo y)
	{
		var criteria = hasTutorial(x) ? 0 : 1;
		var result = criteria.CompareTo(hasTutorial(y) ? 0 : 1);

		if (result == 0)
		{
			criteria = x.current >= x.target ? 0 : 1;
			result = criteria.CompareTo(y.current >= y.target ? 0 : 1);
		}

		if (result == 0)
		{
			// Subtracting gives descending weight: x at 3 and y at 7 returns 4, which places y
			// first.
			result = y.sortWeight - x.sortWeight;
		}
        return result;
    }
}
