using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Matchmaking2;

namespace MVCS.Services.Modes
{
	/// <summary>
	/// The mode queues of the server's custom params (its queues, else its default ones): the
	/// skirmish queue apart, the others in the server's order. With more than one way to go, the
	/// player chooses in a popup.
	/// </summary>
	public class ModesQueueService : IModesQueueService
	{
		public bool NeedShowPopup
		{
			get { return ModeQueues.Count > 1 || SkirmishModel != null; }
		}

		public List<QueueModel> ModeQueues
		{
			get { return Read().FindAll(x => x.GameType != GameType.Skirmish); }
		}

		public QueueModel SkirmishModel
		{
			get { return Read().Find(x => x.GameType == GameType.Skirmish); }
		}

		private static List<QueueModel> Read()
		{
			var queues = new List<QueueModel>();
			var customParams = global::Player.serverCustomParamsData;
			var message = customParams != null ? customParams.GameModeQueues : null;
			if (message == null)
			{
				return queues;
			}
			var list = message.Queues != null && message.Queues.Count > 0 ? message.Queues : message.DefaultQueues;
			if (list != null)
			{
				list.ForEach(x => queues.Add(new QueueModel(x)));
			}
			return queues;
		}
	}
}
