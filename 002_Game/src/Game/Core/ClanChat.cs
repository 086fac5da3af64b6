using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Communication;

namespace Game.Core
{
	/// <summary>
	/// The chat of the player's clan: its history is the clan's, on the server (the latest
	/// messages, from when the player entered the clan: EntryTime).
	/// </summary>
	public class ClanChat : Chat
	{
		private const int HistoryLimit = 50;

		private readonly long _clanId;
		private GetMessagesRequest _historyRequest;

		public ClanChat(ClanChannel channel, long entryTime) : base(channel, ChatType.Clan)
		{
			_clanId = channel.ClanId;
			EntryTime = entryTime;
		}

		/// <summary>
		/// When the player entered the clan (server time).
		/// </summary>
		public long EntryTime { get; private set; }

		protected override string HistoryKey
		{
			get { return Key(_clanId); }
		}

		/// <summary>
		/// The messages kept on the device, then the clan's latest ones from the server.
		/// </summary>
		public override void LoadHistory()
		{
			base.LoadHistory();
			if (_historyRequest != null)
				_historyRequest.Stop();
			_historyRequest = new GetMessagesRequest(Channel, HistoryLimit, null, sender =>
			{
				_historyRequest = null;
				var serializer = new ProtoSerializer();
				foreach (ChannelMessageEnvelop envelop in sender.Response ?? new List<ChannelMessageEnvelop>())
					AddMessage((BattleMechs.Client.Api.V1.Notifications.TextMessage)serializer.Deserialize(new System.IO.MemoryStream(envelop.Data), null, typeof(BattleMechs.Client.Api.V1.Notifications.TextMessage)), false);
			}, sender => _historyRequest = null, 1);
			_historyRequest.Start();
		}

		public static void Clean(long clanId)
		{
			CleanHistory(Key(clanId));
		}

		private static string Key(long clanId)
		{
			return "ClanChat" + clanId;
		}
	}
}
