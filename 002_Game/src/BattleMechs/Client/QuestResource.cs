using System;
using BattleMechs.Client.Message;
using Game.Core;

namespace BattleMechs.Client
{
	/// <summary>
	/// The "quest" REST endpoints: the player's quest list, claiming a finished quest's reward and
	/// skipping a quest.
	/// </summary>
	public class QuestResource : AbstractResource
	{
		public QuestResource() : base("quest")
		{
		}

		public Holder List(Action<QuestList> onSuccess, ErrorCallback onError)
		{
			return DoPost("list", new object(), onSuccess, onError);
		}

		/// <summary>
		/// Claims the reward of a finished quest; the answer holds the player's new state and the
		/// quests that replace it.
		/// </summary>
		public Holder Finish(string questId, Action<QuestEndResult> onSuccess, ErrorCallback onError)
		{
			return DoPost("finish", new BeanWithId(questId), onSuccess, onError);
		}

		public Holder Skip(string questId, string source, Action<QuestEndResult> onSuccess, ErrorCallback onError)
		{
			return DoPost("skip", BeanWithId.getMessage(questId, source), onSuccess, onError);
		}

		/// <summary>
		/// A developer cheat: the server starts a new day of quests ("quest/cheat/newday").
		/// </summary>
		public Holder cheatNewDay(Action onSuccess, ErrorCallback onError)
		{
			return DoPost("cheat/newday", new object(), onSuccess, onError);
		}
	}
}
