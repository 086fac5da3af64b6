using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Gacha.Reward;
using Game.Core;
using RestClient;
using RSG;

/// <summary>
/// The menu's quest service (MenuContext.QuestsManager): the quest cache and its viewed mark
/// that it serves are Quests'; the clan part of the last quest list (league, its rewards, the next
/// clan update) is kept here.
/// </summary>
public class QuestsManager : Service
{
	private readonly List<QuestInfo> _cachedQuests = new List<QuestInfo>();

	/// <summary>
	/// The quests read on their tab, by id, with the change read, while others are still unseen.
	/// </summary>
	private readonly Dictionary<string, long> _readOnTab = new Dictionary<string, long>();

	/// <summary>
	/// The newest quest change the player has seen; the badge request sends it.
	/// </summary>
	public long LastModificationViewed
	{
		get { return Quests.LastModificationViewed; }
	}

	/// <summary>
	/// Whether the player's level opens the quests (from the server's custom params).
	/// </summary>
	public bool QuestButtonAccessible
	{
		get { return Quests.QuestButtonAccessible; }
	}

	/// <summary>
	/// The quests of the last list, in Quests' order.
	/// </summary>
	public List<QuestInfo> CachedQuests
	{
		get { return _cachedQuests; }
	}

	/// <summary>
	/// The player's clan league of the last quest list; empty without a clan.
	/// </summary>
	public string ClanLeague { get; private set; }

	public List<ContentItemInfo> ClanLeagueUpdateRewards { get; private set; }

	/// <summary>
	/// When the clan quests are next given out (server time, ms).
	/// </summary>
	public long ClanQuestsUpdateDate { get; private set; }

	public int FreeSkips
	{
		get { return Quests.FreeSkips; }
	}

	public int SkipsPerDay
	{
		get { return Quests.SkipsPerDay; }
	}

	public int QuestsCapacity
	{
		get { return Quests.QuestsCapacity; }
	}

	public override void Begin()
	{
		AbstractResource.OnResponse += KeepClanPart;
	}

	public override void End()
	{
		AbstractResource.OnResponse -= KeepClanPart;
	}

	/// <summary>
	/// The player's quests: from the server when forced, else Quests' cache while it is current.
	/// A refusal rejects with the ResourceException.
	/// </summary>
	public IPromise<List<QuestInfo>> List(bool force)
	{
		var promise = new Promise<List<QuestInfo>>();
		if (force)
			Quests.Reset();
		Quests.list(list =>
		{
			_cachedQuests.Clear();
			_cachedQuests.AddRange(list);
			promise.Resolve(_cachedQuests);
		}, (status, code, message) => promise.Reject(new ResourceException(status, code, message)));
		return promise;
	}

	public bool hasTutorial(QuestInfo quest)
	{
		return Quests.hasTutorial(quest);
	}

	/// <summary>
	/// A quest changed since the player last looked at it: after Quests' viewed mark and not read
	/// on its tab since.
	/// </summary>
	public bool IsModified(QuestInfo quest)
	{
		long read;
		return !Quests.isViewed(quest) && !(_readOnTab.TryGetValue(quest.id, out read) && read >= quest.modificationMillis);
	}

	/// <summary>
	/// The tab shown has been read: its quests count as seen. Once no quest of the list is left
	/// unseen, Quests' viewed mark (the one stamp the badge request sends) moves up to the newest
	/// change.
	/// </summary>
	public void MarkAsViewed(List<QuestInfo> shown, List<QuestInfo> all)
	{
		foreach (var quest in shown)
			_readOnTab[quest.id] = quest.modificationMillis;
		if (all.Exists(IsModified))
			return;
		Quests.markAsViewed();
		_readOnTab.Clear();
	}

	private void KeepClanPart(AbstractMessage response)
	{
		var list = response as QuestList;
		if (list == null)
			return;
		ClanLeague = list.ClanLeague;
		ClanLeagueUpdateRewards = list.ClanLeagueUpdateRewards;
		ClanQuestsUpdateDate = list.NextUpdate;
	}
}
