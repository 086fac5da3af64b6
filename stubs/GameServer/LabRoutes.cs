// Stands in for the game server's laboratory handlers: the player's researches in memory, paid in soft and rewarded in research points.
using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;

namespace GameServer
{
	internal sealed partial class Routes
	{
		/// <summary>
		/// How long a research started from now on takes; a test may shorten it.
		/// </summary>
		public long LabResearchMillis = 60000;

		private const long LabResearchSoftPrice = 1000;
		private const long LabResearchRpReward = 30;

		/// <summary>
		/// The researches started (id, start and end time, ms), in the order they run: one after
		/// another.
		/// </summary>
		private readonly List<ResearchInfo> _researches = new List<ResearchInfo>();

		private long _nextResearchId = 1;

		private void AddLabRoutes()
		{
			_handlers["lab/get"] = (p, read) => Laboratory();
			_handlers["lab/addsimple"] = (p, read) => StartResearch();
			_handlers["lab/absorb"] = (p, read) => AbsorbResearch((BeanWithLong)read(typeof(BeanWithLong)));
		}

		/// <summary>
		/// The laboratory: two open slots (a third from level 10), the simple research on offer,
		/// and the researches with their time left; a research is done once its time has passed.
		/// </summary>
		private LaboratoryMessage Laboratory()
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			foreach (var research in _researches)
			{
				research.remainingTime = Math.Max(0, research.untilTime - now);
				research.done = research.remainingTime == 0;
			}
			var player = Data.Player;
			var lab = new LaboratoryMessage
			{
				soft = player.softMoney,
				hard = player.hardMoney,
				rp = player.researchPoints,
				slotsCount = 2,
				slotsLevels = new Collection<int> { 1, 1, 10 },
				availableSimpleResearch = new ResearchInfo { softPrice = LabResearchSoftPrice, rpReward = LabResearchRpReward, duration = LabResearchMillis },
				toNextDay = 3600000,
				researches = new Collection<ResearchInfo>()
			};
			lab.researches.AddRange(_researches);
			return lab;
		}

		/// <summary>
		/// Starts the simple research for its soft price after the ones running; refused without a
		/// free slot or without the soft.
		/// </summary>
		private object StartResearch()
		{
			var player = Data.Player;
			if (_researches.Count >= 2)
				return new ErrorMessage(ResponseError.WRONG_STATE) { error = "No free laboratory slot" };
			if (player.softMoney < LabResearchSoftPrice)
				return new ErrorMessage(ResponseError.NOT_ENOUGH_MONEY) { error = "Not enough soft for a research" };
			player.softMoney -= LabResearchSoftPrice;
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			long start = _researches.Count > 0 ? Math.Max(now, _researches[_researches.Count - 1].untilTime) : now;
			_researches.Add(new ResearchInfo
			{
				id = _nextResearchId++, startTime = start, untilTime = start + LabResearchMillis, duration = LabResearchMillis,
				softPrice = LabResearchSoftPrice, rpReward = LabResearchRpReward
			});
			return Laboratory();
		}

		/// <summary>
		/// Ends a done research: its research points are the player's.
		/// </summary>
		private object AbsorbResearch(BeanWithLong id)
		{
			Laboratory();
			var research = _researches.Find(r => id != null && r.id == id.value);
			if (research == null)
				return new ErrorMessage(ResponseError.NOT_FOUND) { error = "No research " + (id == null ? 0 : id.value) };
			if (!research.done)
				return new ErrorMessage(ResponseError.NOT_ENOUGH_TIME_ELAPSED) { error = "Research " + research.id + " is not done" };
			_researches.Remove(research);
			Data.Player.researchPoints += (int)research.rpReward;
			return Laboratory();
		}
	}

	public sealed partial class Server
	{
		/// <summary>
		/// The level the garage's custom params open the laboratory at (changed before the player loads).
		/// </summary>
		public int LaboratoryAvailableSince
		{
			get { lock (_routes) return _routes.Data.Garage.customParamsMessage.laboratoryAvailableSince; }
			set { lock (_routes) _routes.Data.Garage.customParamsMessage.laboratoryAvailableSince = value; }
		}
	}
}
