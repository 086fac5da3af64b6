using System;
using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Communication;
using BattleMechs.Client.Api.V1.Notifications;
using PlayerPrefs = UnityEngine.PlayerPrefs;

namespace Game.Core
{
	/// <summary>
	/// A chat on one channel (ChatManager keeps one of each type): its messages, kept on the
	/// device under the chat's key, and the texts sent to the channel, each added once the server
	/// has published it. Launch loads the history, Finish stops what is in flight.
	/// </summary>
	public abstract class Chat : IChat
	{
		private const int SendTries = 3;
		private const char Separator = '\u001f';

		private readonly Channel _channel;
		private readonly ChatType _type;
		private readonly List<ChatHistoryRecord> _messages = new List<ChatHistoryRecord>();
		private readonly List<PublishMessageRequest> _sending = new List<PublishMessageRequest>();
		private bool _launched;

		public event Action<Chat> OnLaunched = c => { };
		public event Action<Chat> OnFinished = c => { };
		public event Action<Chat> OnMessagesSendLaunched = c => { };
		public event Action<Chat> OnMessagesSendFinished = c => { };
		public event Action<Chat> OnMessagesRead = c => { };
		public event Action<Chat, ChatHistoryRecord, int> OnMessageAdded = (c, m, i) => { };
		public event Action<Chat, ChatHistoryRecord> OnMessageRemoved = (c, m) => { };

		protected Chat(Channel channel, ChatType type)
		{
			_channel = channel;
			_type = type;
		}

		public ChatType GetChatType
		{
			get { return _type; }
		}

		public IList<ChatHistoryRecord> Messages
		{
			get { return _messages.AsReadOnly(); }
		}

		protected Channel Channel
		{
			get { return _channel; }
		}

		/// <summary>
		/// The key the chat's messages are kept under on the device.
		/// </summary>
		protected abstract string HistoryKey { get; }

		public void Launch()
		{
			_launched = true;
			LoadHistory();
			OnLaunched(this);
		}

		public void Finish()
		{
			_launched = false;
			_sending.ForEach(request => request.Stop());
			_sending.Clear();
			OnFinished(this);
		}

		/// <summary>
		/// The messages kept on the device that the chat doesn't show yet.
		/// </summary>
		public virtual void LoadHistory()
		{
			string kept = PlayerPrefs.GetString(HistoryKey, string.Empty);
			if (kept.Length == 0)
				return;
			string[] fields = kept.Split(Separator);
			for (int i = 0; i + 1 < fields.Length; i += 2)
				AddMessage(new TextMessage { Id = fields[i], Text = fields[i + 1] }, false);
			OnMessagesRead(this);
		}

		/// <summary>
		/// Publishes the text on the chat's channel; the message is added when the server answers.
		/// </summary>
		public void Send(string text)
		{
			if (!_launched || string.IsNullOrEmpty(text))
				return;
			PublishMessageRequest request = null;
			request = new PublishMessageRequest(_channel, text, sender =>
			{
				_sending.Remove(sender);
				AddMessage(sender.Response, true);
				OnMessagesSendFinished(this);
				Game.Mail.MailMessenger.AddMessageToInbox(new ChatMessageSendSuccess(_type));
			}, sender =>
			{
				_sending.Remove(sender);
				OnMessagesSendFinished(this);
				Game.Mail.MailMessenger.AddMessageToInbox(new ChatMessageSendFailure(_type));
			}, SendTries);
			_sending.Add(request);
			OnMessagesSendLaunched(this);
			request.Start();
		}

		/// <summary>
		/// Adds a message the chat doesn't hold yet, in order; kept on the device when asked.
		/// </summary>
		protected void AddMessage(TextMessage message, bool keep)
		{
			if (message == null || _messages.Exists(m => m.Message.Id == message.Id))
				return;
			var record = new ChatHistoryRecord(message);
			_messages.Add(record);
			if (keep)
			{
				string kept = PlayerPrefs.GetString(HistoryKey, string.Empty);
				PlayerPrefs.SetString(HistoryKey, kept + (kept.Length > 0 ? Separator.ToString() : string.Empty) + message.Id + Separator + message.Text);
			}
			OnMessageAdded(this, record, _messages.Count - 1);
		}

		/// <summary>
		/// Forgets the messages kept under the key (a chat of a squad, duel or clan left behind).
		/// </summary>
		protected static void CleanHistory(string historyKey)
		{
			PlayerPrefs.DeleteKey(historyKey);
		}
	}
}
