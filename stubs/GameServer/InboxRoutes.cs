// Stands in for the game server's inbox: the player's messages, paged, with their read and favourite marks.
using System;
using System.Collections.Generic;
using System.IO;
using BattleMechs.Client.Api;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Communication;
using BattleMechs.Client.Api.V1.Inbox;
using BattleMechs.Client.Message;
using InboxMessage = BattleMechs.Client.Message.InboxMessage;

namespace GameServer
{
	/// <summary>
	/// The player's inbox messages, oldest first, and the ids the player marked read or favourite.
	/// </summary>
	internal sealed partial class Routes
	{
		private readonly List<InboxMessage> _inbox = new List<InboxMessage>
		{
			new InboxMessage { id = "inbox-1", type = InboxType.TEXT, title = "Welcome", text = "Welcome to the hangar, pilot." },
			new InboxMessage { id = "inbox-2", type = InboxType.NOTIFICATION, title = "Maintenance", text = "The servers rest tonight." },
			new InboxMessage { id = "inbox-3", type = InboxType.REWARD, title = "Reward", text = "A reward for your first battle." }
		};

		public readonly HashSet<string> InboxRead = new HashSet<string>();
		public readonly HashSet<string> InboxFavorites = new HashSet<string>();

		private void AddInboxRoutes()
		{
			_handlers[Routing.GetPersistentMessages] = (p, read) => InboxPage((GetPersistentMessagesQuery)read(typeof(GetPersistentMessagesQuery)));
			_handlers[Routing.Inbox.MarkAsReaded] = (p, read) => MarkInbox(InboxRead, ((MarkAsReadedCommand)read(typeof(MarkAsReadedCommand))).MessagesIds);
			_handlers[Routing.Inbox.MarkAsFavorite] = (p, read) => MarkInbox(InboxFavorites, ((MarkAsFavoriteCommand)read(typeof(MarkAsFavoriteCommand))).MessagesIds);
		}

		/// <summary>
		/// The messages after FromId (from the first without one), at most Limit, each in an envelope.
		/// </summary>
		private object InboxPage(GetPersistentMessagesQuery query)
		{
			int start = query != null && query.FromId != null ? _inbox.FindIndex(m => m.id == query.FromId) + 1 : 0;
			int count = Math.Min(_inbox.Count - start, query != null && query.Limit.HasValue ? query.Limit.Value : int.MaxValue);
			var envelops = new List<ChannelMessageEnvelop>();
			foreach (InboxMessage message in _inbox.GetRange(start, Math.Max(count, 0)))
			{
				using (var stream = new MemoryStream())
				{
					new ProtoSerializer().Serialize(stream, message);
					envelops.Add(new ChannelMessageEnvelop { Data = stream.ToArray() });
				}
			}
			return envelops;
		}

		/// <summary>
		/// Marks the player's messages; an id the inbox hasn't got is not found, and nothing is marked.
		/// </summary>
		private object MarkInbox(HashSet<string> marks, IEnumerable<string> ids)
		{
			var list = new List<string>(ids ?? new string[0]);
			foreach (string id in list)
			{
				if (!_inbox.Exists(m => m.id == id))
					return new ErrorMessage(ResponseError.NOT_FOUND) { error = "No inbox message " + id };
			}
			marks.UnionWith(list);
			return null;
		}
	}

	public sealed partial class Server
	{
		/// <summary>
		/// The inbox messages the player marked read, and those marked favourite.
		/// </summary>
		public ICollection<string> InboxRead
		{
			get { lock (_routes) return new List<string>(_routes.InboxRead); }
		}

		public ICollection<string> InboxFavorites
		{
			get { lock (_routes) return new List<string>(_routes.InboxFavorites); }
		}
	}
}
