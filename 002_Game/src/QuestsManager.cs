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
	/// A quest changed since the player last looked at the quests.
	/// </summary>
	public bool IsModified(QuestInfo quest)
	{
		return !Quests.isViewed(quest);
	}

	/// <summary>
	/// The tab shown has been read. The viewed mark is Quests' one stamp for all quests: it moves
	/// up to the newest change when the shown tab holds a change not seen before.
	/// </summary>
	public void MarkAsViewed(List<QuestInfo> shown, List<QuestInfo> all)
	{
		if (shown.Exists(IsModified))
			Quests.markAsViewed();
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
