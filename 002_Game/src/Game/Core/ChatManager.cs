/*
 * Keeps up to three chat sessions (clan, squad and duel), each tied to the player's current ID for
 * that group. A chat is created when an ID appears and finished when the ID changes or becomes
 * Undefined. The server's disableChat flag switches the whole manager on and off through Startup
 * and Shutdown. Startup subscribes to mail, restores the last-used IDs from PlayerPrefs and
 * applies the current ones. Each chat's events are republished as mail messages tagged with the
 * chat type. The last IDs are persisted so that, when a different group appears, the previous
 * group's stored chat data is cleaned.
 */
using BattleMechs.Client.Api.V1.Communication;
using System;
using Debug = UnityEngine.Debug;
using PlayerPrefs = UnityEngine.PlayerPrefs;

namespace Game.Core
{
	public class ChatManager : Service, Game.Mail.IMailSubscriber<global::Game.Mail.MyClanStateChanged>, Game.Mail.IMailSubscriber<global::Game.Mail.SquadInstanceChangedMessage>,
                                                Game.Mail.IMailSubscriber<NetworkReachabilityChanged>, Game.Mail.IMailSubscriber<HangarClientStateChanged>,
												Game.Mail.IMailSubscriber<global::Game.Mail.DuelMailMessages.DuelInstanceChangedMessage>
	{
		/// <summary>
		/// True only while Startup is in effect, so End and OnPlayerParamsChanged call Shutdown
		/// only after a matching Startup.
		/// </summary>
		private bool       _chattingEnabled = false;
		private ClanChat   _clanChat        = null;
		private SquadChat  _squadChat       = null;
		private DuelChat _duelChat = null;

		/// <summary>
		/// Sentinel for "no group"; string IDs use its text form "-1", and an empty string is also
		/// treated as no group.
		/// </summary>
		private const long Undefined = -1;
		
		const string LastClanIdKey  = "LastClanID";
		const string LastSquadIdKey = "LastSquadID";
		const string LastDuelIdKey = "LastDuelID";
		
		/// <summary>
		/// IDs of the chats that currently exist; the _last fields hold the ID of the most recently
		/// created chat of each kind and are saved to PlayerPrefs.
		/// </summary>
		private long   _clanID      = Undefined;
		private long   _lastClanID  = Undefined;
		private string _squadID     = Undefined.ToString();
		private string _lastSquadID = Undefined.ToString();
		private string _duelId = Undefined.ToString();
		private string _lastDuelId = Undefined.ToString();

		/// <summary>
		/// Counts the chats that are not null, giving 0 to 3.
		/// </summary>
		public int ActiveChatCount
		{
			get
			{
				int count = 0;
				count += ClanChat != null ? 1 : 0;
				count += SquadChat != null ? 1 : 0;
				count += DuelChat != null ? 1 : 0;
				
				return count;
			}
		}

		public IChat ClanChat
		{
			get
			{
				return _clanChat;
			}
		}

		public IChat SquadChat
		{
			get
			{
				return _squadChat;
			}
		}

		public IChat DuelChat
		{
			get
			{
				return _duelChat;
			}
		}

		public override void Begin()
		{
			Player.playerParamsChangedEvent += OnPlayerParamsChanged;

			// ChatManager listens to the gameplay mail messages MyClanChanged and SquadInstanceChanged,
            // and depends on Squad and Clan Services for the initial launching.

            _chattingEnabled = Player.serverCustomParamsData != null && !Player.serverCustomParamsData.disableChat;
			// Missing server params count as chat disabled.
			if(_chattingEnabled)
			{
				Startup();
			} 
		}

		public override void End()
		{
			if(_chattingEnabled)
			{
				Shutdown();
			}
			Player.playerParamsChangedEvent -= OnPlayerParamsChanged;
		}

		public void MailReceived(global::Game.Mail.MyClanStateChanged message)
		{
			global::Game.Mail.MyClanState myClanState = message.NotificationType;
			OnMyClanStateChanged(myClanState);
		}

		public void MailReceived(global::Game.Mail.SquadInstanceChangedMessage message)
		{
			OnSquadStateChanged();
		}
		
		public void MailReceived(global::Game.Mail.DuelMailMessages.DuelInstanceChangedMessage message)
		{
			OnDuelStateChanged();
		}

		public void MailReceived(NetworkReachabilityChanged message)
		{
			OnNetworkReachabilityChanged(message.Reachable);
		}

		public void MailReceived(HangarClientStateChanged message)
		{
			OnHangarClientStateChanged(message.State);
		}

		private void Startup()
		{
			global::Game.Mail.MailMessenger.Subscribe<global::Game.Mail.MyClanStateChanged>(this);
            global::Game.Mail.MailMessenger.Subscribe<global::Game.Mail.SquadInstanceChangedMessage>(this);
            global::Game.Mail.MailMessenger.Subscribe<NetworkReachabilityChanged>(this);
            global::Game.Mail.MailMessenger.Subscribe<HangarClientStateChanged>(this);
			global::Game.Mail.MailMessenger.Subscribe<global::Game.Mail.DuelMailMessages.DuelInstanceChangedMessage>(this);
			
			// The stored value is parsed with Convert.ToInt64, which throws if it is not a number;
			// an absent key yields the "-1" default.
			_lastClanID = Convert.ToInt64(PlayerPrefs.GetString(LastClanIdKey, Undefined.ToString()));
			_lastSquadID = PlayerPrefs.GetString(LastSquadIdKey, Undefined.ToString());

			if ( MenuContext.ClanController.MyClanInstance != null )
			{
				long clanID = MenuContext.ClanController.MyClanInstance.Id;
				SetClanID(clanID);
			} 
			
			if ( SquadManager.HasActiveSquad )
			{
				string squadID = PlayerContext.SquadManager.Squad.SquadID;
				SetSquadID(squadID);
			}
			
			if (DuelManager.HasValidDuel)
			{
				string duelId = PlayerContext.DuelManager.Duel.Id;
				SetDuelId(duelId);
			}
		}

		private void Shutdown()
		{
			global::Game.Mail.MailMessenger.Unsubscribe<global::Game.Mail.MyClanStateChanged>(this);
			global::Game.Mail.MailMessenger.Unsubscribe<global::Game.Mail.SquadInstanceChangedMessage>(this);
			global::Game.Mail.MailMessenger.Unsubscribe<NetworkReachabilityChanged>(this);
			global::Game.Mail.MailMessenger.Unsubscribe<HangarClientStateChanged>(this);
			global::Game.Mail.MailMessenger.Unsubscribe<global::Game.Mail.DuelMailMessages.DuelInstanceChangedMessage>(this);

			// Passing Undefined finishes each chat through the setters and leaves the IDs
			// undefined, so a later Startup can create them again.
			SetClanID(Undefined);
			SetSquadID(Undefined.ToString());
			SetDuelId(Undefined.ToString());
		}

		/// <summary>
		/// Setting the same ID does nothing. Otherwise the old chat is finished before the new one
		/// is created, keeping at most one clan chat; e.g. 5 → 7 finishes chat 5 and creates chat
		/// 7.
		/// </summary>
		private void SetClanID(long clanID)
		{
			if (_clanID == clanID)
			{
				return;
			}
			if (_clanID != Undefined)
			{
				RemoveClanChat();
			}
			
			_clanID = clanID;
			
			if (_clanID != Undefined)
			{
				CreateClanChat();
			} 
		}

		private void SetSquadID(string squadID)
		{
			if (_squadID == squadID)
			{
				return;
			}
			
			// A chat is finished only when the previous ID is neither empty nor "-1".
			if (!String.IsNullOrEmpty(_squadID)) // while it is not set in the very first time
			{
				if (_squadID != Undefined.ToString()) 
				{
					RemoveSquadChat();
				}
			}
			
			_squadID = squadID;
			
			// Both an empty string and "-1" mean there is no squad, so no chat is created.
			if (!String.IsNullOrEmpty(_squadID))  // String.Empty if squad hasn't been created
			{
				if (_squadID != Undefined.ToString()) 
				{
					CreateSquadChat();
				}
			}  
		}

		private void SetDuelId(string duelId)
		{
			// The static String.Equals also handles null on either side.
			if (String.Equals(_duelId, duelId))
			{
				return;
			}
			
			if (!String.IsNullOrEmpty(_duelId)) // while it is not set in the very first time
			{
				if (!String.Equals(_duelId, Undefined.ToString()))
				{
					RemoveDuelChat();
				}
			}
			
			_duelId = duelId;
			
			if (!String.IsNullOrEmpty(_duelId))  // String.Empty if duel hasn't been created
			{
				if (!String.Equals(_duelId, Undefined.ToString()))
				{
					CreateDuelChat();
				}
			}
		}

		private void CreateClanChat()
		{	
			// Guards against creating a second chat if one already exists.
			if (_clanChat != null)
			{
				return;
			}
			
			// Stored data of the previously used clan is cleaned only when the ID differs; e.g.
			// last 5, now 7 calls Clean(5), while rejoining clan 5 keeps its history.
			if (_lastClanID != Undefined && _lastClanID != _clanID)
			{
				Core.ClanChat.Clean(_lastClanID);
			}
			
			_lastClanID = _clanID;
			
			// Saved before the chat launches, so a later session knows which clan's data to clean.
			PlayerPrefs.SetString(LastClanIdKey, _lastClanID.ToString());
			PlayerPrefs.Save();
			
			// Handlers are attached before Launch, so any event Launch raises is forwarded.
			_clanChat = new ClanChat(new ClanChannel(_clanID), MenuContext.ClanController.ClanEntryTime);
			_clanChat.OnLaunched += OnChatLaunched;
			_clanChat.OnFinished += OnChatFinished;
			_clanChat.OnMessagesSendLaunched += OnChatMessagesSendLaunched;
			_clanChat.OnMessagesSendFinished += OnChatMessagesSendFinished;
			_clanChat.OnMessagesRead += OnChatMessagesRead;
			_clanChat.OnMessageAdded += OnChatMessageAdded;
			_clanChat.OnMessageRemoved += OnChatMessageRemoved;
			_clanChat.Launch();
		}

		private void RemoveClanChat()
		{	
			if (_clanChat == null)
			{
				return;
			}
			
			// Finish runs while handlers are still attached, so a finish event it raises is still
			// forwarded.
			_clanChat.Finish();
			_clanChat.OnLaunched -= OnChatLaunched;
			_clanChat.OnFinished -= OnChatFinished;
			_clanChat.OnMessagesSendLaunched -= OnChatMessagesSendLaunched;
			_clanChat.OnMessagesSendFinished -= OnChatMessagesSendFinished;
			_clanChat.OnMessagesRead -= OnChatMessagesRead;
			_clanChat.OnMessageAdded -= OnChatMessageAdded;
			_clanChat.OnMessageRemoved -= OnChatMessageRemoved;
			_clanChat = null;
		}
		
		private void CreateSquadChat()
		{
			if (_squadChat != null)
			{
				return;
			}

			// Same cleanup rule as the clan chat, comparing the "-1" text form.
			if (_lastSquadID != Undefined.ToString() && _lastSquadID != _squadID)
			{
				Core.SquadChat.Clean(_lastSquadID);
			}

			_lastSquadID = _squadID;
			
			PlayerPrefs.SetString(LastSquadIdKey, _lastSquadID);
			PlayerPrefs.Save();
			
			_squadChat = new SquadChat(new SquadChannel(_squadID));
			_squadChat.OnLaunched += OnChatLaunched;
			_squadChat.OnFinished += OnChatFinished;
			_squadChat.OnMessagesSendLaunched += OnChatMessagesSendLaunched;
			_squadChat.OnMessagesSendFinished += OnChatMessagesSendFinished;
			_squadChat.OnMessagesRead += OnChatMessagesRead;
			_squadChat.OnMessageAdded += OnChatMessageAdded;
			_squadChat.OnMessageRemoved += OnChatMessageRemoved;
			_squadChat.Launch();
		}

		private void RemoveSquadChat()
		{
			if (_squadChat == null)
			{
				return;
			}
			
			_squadChat.Finish();
			_squadChat.OnLaunched -= OnChatLaunched;
			_squadChat.OnFinished -= OnChatFinished;
			_squadChat.OnMessagesSendLaunched -= OnChatMessagesSendLaunched;
			_squadChat.OnMessagesSendFinished -= OnChatMessagesSendFinished;
			_squadChat.OnMessagesRead -= OnChatMessagesRead;
			_squadChat.OnMessageAdded -= OnChatMessageAdded;
			_squadChat.OnMessageRemoved -= OnChatMessageRemoved;
			_squadChat = null;
		}
		
		private void CreateDuelChat()
		{
			if (_duelChat != null)
			{
				return;
			}
			
			// Same cleanup rule as the other chats, using the last duel ID held in memory.
			if(_lastDuelId != Undefined.ToString() && _lastDuelId != _duelId)
			{
				Core.DuelChat.Clean(_lastDuelId);
			}
			
			_lastDuelId = _duelId;
			
			PlayerPrefs.SetString(LastDuelIdKey, _lastDuelId);
			PlayerPrefs.Save();
			
			_duelChat = new DuelChat(new DuelChannel(_duelId));
            _duelChat.OnLaunched += OnChatLaunched;
			_duelChat.OnFinished += OnChatFinished;
			_duelChat.OnMessagesSendLaunched += OnChatMessagesSendLaunched;
			_duelChat.OnMessagesSendFinished += OnChatMessagesSendFinished;
			_duelChat.OnMessagesRead += OnChatMessagesRead;
			_duelChat.OnMessageAdded += OnChatMessageAdded;
			_duelChat.OnMessageRemoved += OnChatMessageRemoved;
			_duelChat.Launch();
		}
		
		private void RemoveDuelChat()
		{
			if(_duelChat == null)
			{
				return;
			}
			Debug.Log("[ChatManager] duel chat removing...");
			
			_duelChat.Finish();
			_duelChat.OnLaunched -= OnChatLaunched;
			_duelChat.OnFinished -= OnChatFinished;
			_duelChat.OnMessagesSendLaunched -= OnChatMessagesSendLaunched;
			_duelChat.OnMessagesSendFinished -= OnChatMessagesSendFinished;
			_duelChat.OnMessagesRead -= OnChatMessagesRead;
			_duelChat.OnMessageAdded -= OnChatMessageAdded;
			_duelChat.OnMessageRemoved -= OnChatMessageRemoved;
			_duelChat = null;
		}

		/// <summary>
		/// Reloads the history of each chat that exists.
		/// </summary>
		private void LoadChatHistories()
		{
			if (_clanChat != null)
			{
				_clanChat.LoadHistory();
			}
			
			if (_squadChat != null)
			{
				_squadChat.LoadHistory();
			}

			if (_duelChat != null)
			{
				_duelChat.LoadHistory();
			}
		}

		private void OnMyClanStateChanged(global::Game.Mail.MyClanState myClanState)
		{
			long clanID = Undefined;
			// Any state other than GotClan, or a missing controller or clan instance, yields
			// Undefined, which finishes the clan chat.
			if (myClanState == global::Game.Mail.MyClanState.GotClan &&
				MenuContext.ClanController != null && 
				MenuContext.ClanController.MyClanInstance != null)
			{
				clanID = MenuContext.ClanController.MyClanInstance.Id;
			}
			SetClanID(clanID);
		}

		private void OnSquadStateChanged()
		{
			// With no squad manager or squad, "-1" finishes the squad chat.
			string squadID = PlayerContext.SquadManager != null && PlayerContext.SquadManager.Squad != null ? PlayerContext.SquadManager.Squad.SquadID : Undefined.ToString();
			SetSquadID(squadID);
		}
		
		private void OnDuelStateChanged()
		{
			string duelId = DuelManager.HasValidDuel ? PlayerContext.DuelManager.Duel.Id : Undefined.ToString();
			SetDuelId(duelId);
		}
		
		#region Reaction of the ChatManager object on the message from the links
		/// <summary>
		/// Each handler republishes its chat event as a mail message tagged with that chat's type.
		/// </summary>
		private void OnChatLaunched(Chat chat)
		{
			global::Game.Mail.MailMessenger.AddMessageToInbox(new ChatLaunched(chat.GetChatType));
		}

		private void OnChatFinished(Chat chat)
		{
			global::Game.Mail.MailMessenger.AddMessageToInbox(new ChatFinished(chat.GetChatType));
		}

		private void OnChatMessagesSendLaunched(Chat chat)
		{
			global::Game.Mail.MailMessenger.AddMessageToInbox(new ChatMessagesSendLaunched(chat.GetChatType));
		}

		private void OnChatMessagesSendFinished(Chat chat)
		{
			global::Game.Mail.MailMessenger.AddMessageToInbox(new ChatMessagesSendFinished(chat.GetChatType));
		}

		private void OnChatMessagesRead(Chat chat)
		{
			global::Game.Mail.MailMessenger.AddMessageToInbox(new ChatMessagesRead(chat.GetChatType));
		}

		private void OnChatMessageAdded(Chat chat, ChatHistoryRecord message, int position)
		{
			global::Game.Mail.MailMessenger.AddMessageToInbox(new ChatMessageAdded(chat.GetChatType, message, position));
		}

		private void OnChatMessageRemoved(Chat chat, ChatHistoryRecord message)
		{
			global::Game.Mail.MailMessenger.AddMessageToInbox(new ChatMessageRemoved(chat.GetChatType, message));
		}
		#endregion

		private void OnPlayerParamsChanged()
		{
			// Does nothing if the flag matches the current state; a change runs Startup or
			// Shutdown.
			bool chattingAllowed = !Player.serverCustomParamsData.disableChat;
			if (chattingAllowed == _chattingEnabled)
			{
				return;
			}
			
			_chattingEnabled = chattingAllowed;
			if (_chattingEnabled)
			{
				Startup();
			}
			else
			{
				Shutdown();
			}
		}

		private void OnNetworkReachabilityChanged(bool reachable)
		{
			// Histories reload when the network becomes unreachable, not when it comes back.
			if (!reachable)
			{
				LoadChatHistories();
			}
		}

		private void OnHangarClientStateChanged(HangarClientState state)
		{
			// Only the READY state triggers a history reload.
			if (state == HangarClientState.READY)
			{
				LoadChatHistories();
			}
		}
	}
	
	/// <summary>
	/// Each message class uses immediate-notification storage with an ID generated from its type
	/// name, and carries the ChatType of the chat that raised it.
	/// </summary>
	public class ChatLaunched : global::Game.Mail.MailMessage
	{
		public ChatLaunched(ChatType chat)
			: base(global::Game.Mail.MailMessage.StorageType.IMMEDIATE_NOTIFICATION, global::Game.Mail.MailMessage.GenMessageId("" + typeof(ChatLaunched)))
		{
			Chat = chat;
		}

		public ChatType Chat { get; private set; }
	}

	public class ChatFinished : global::Game.Mail.MailMessage
	{
		public ChatFinished(ChatType chat)
			: base(global::Game.Mail.MailMessage.StorageType.IMMEDIATE_NOTIFICATION, global::Game.Mail.MailMessage.GenMessageId("" + typeof(ChatFinished)))
		{
			Chat = chat;
		}

		public ChatType Chat { get; private set; }
	}

	public class ChatMessagesRead : global::Game.Mail.MailMessage
	{
		public ChatMessagesRead(ChatType chat)
			: base(global::Game.Mail.MailMessage.StorageType.IMMEDIATE_NOTIFICATION, global::Game.Mail.MailMessage.GenMessageId("" + typeof(ChatMessagesRead)))
		{
			Chat = chat;
		}

		public ChatType Chat { get; private set; }
	}

	public class ChatMessagesSendLaunched : global::Game.Mail.MailMessage
	{
		public ChatMessagesSendLaunched(ChatType chat)
			: base(global::Game.Mail.MailMessage.StorageType.IMMEDIATE_NOTIFICATION, global::Game.Mail.MailMessage.GenMessageId("" + typeof(ChatMessagesSendLaunched)))
		{
			Chat = chat;
		}

		public ChatType Chat { get; private set; }
	}

	public class ChatMessagesSendFinished : global::Game.Mail.MailMessage
	{
		public ChatMessagesSendFinished(ChatType chat)
			: base(global::Game.Mail.MailMessage.StorageType.IMMEDIATE_NOTIFICATION, global::Game.Mail.MailMessage.GenMessageId("" + typeof(ChatMessagesSendFinished)))
		{
			Chat = chat;
		}

		public ChatType Chat { get; private set; }
	}
}
