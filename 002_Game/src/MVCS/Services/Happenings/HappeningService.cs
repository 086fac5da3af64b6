using System.Collections.Generic;
using System.Linq;
using BattleMechs.Client.Message.Gacha;
using MVCS.Controller;
using MVCS.Services.Happenings.Containers;
using RestClient;
using UnityEngine;
using Zenject;

namespace MVCS.Services.Happenings
{
	/// <summary>
	/// The menu's happenings: once the menu is installed it asks the server for the garage's
	/// happening badges and, for each, the containers of its preset (the permanent gacha, the
	/// lottery), and keeps one LuckyHappening per badge; disposed with the menu, it cancels the
	/// requests still under way.
	/// </summary>
	public class HappeningService : IHappeningService, IInitializable, System.IDisposable
	{
		[Inject]
		private GachaContainersUpdated _containersUpdated;

		private readonly GachaResource _resource = new GachaResource();
		private readonly List<LuckyHappening> _happenings = new List<LuckyHappening>();

		public void Initialize()
		{
			_resource.GetBadges()
				.Then(badges =>
				{
					foreach (var badge in badges.GarageBadgeMessages ?? new List<GarageBadgeMessage>())
						Load(badge);
				})
				.Catch(e => Debug.LogError("HappeningService: the happenings did not load: " + e.Message));
		}

		/// <summary>
		/// Keeps the badge's happening and loads its containers; GachaContainersUpdated tells the
		/// hangar's buttons once they are there.
		/// </summary>
		private void Load(GarageBadgeMessage badge)
		{
			var happening = new LuckyHappening(new HappeningSettings(badge), null, _resource);
			_happenings.Add(happening);
			happening.LoadGachaContainers()
				.Then(() => _containersUpdated.Dispatch(happening.Settings.Id))
				.Catch(e => Debug.LogError("HappeningService: the containers of " + badge.Id + " did not load: " + e.Message));
		}

		public void Dispose()
		{
			_resource.Dispose();
		}

		public T GetHappeningByPreset<T>(HappeningPreset.Type preset) where T : class, IHappening
		{
			var presetType = preset == HappeningPreset.Type.Permanent ? GachaPresetType.PERMANENT_GACHA : GachaPresetType.LUCKY_SPIN;
			return _happenings.FirstOrDefault(x => x.Settings.OriginPresetType == presetType) as T;
		}

		public T GetActiveHappeningByPreset<T>(HappeningPreset.Type preset) where T : class, IHappening
		{
			var happening = GetHappeningByPreset<T>(preset);
			return happening != null && happening.IsActive() ? happening : null;
		}

		public IHappening GetByEntryPoint(string entryPoint)
		{
			return _happenings.FirstOrDefault(x => x.Settings.EntryPoint == entryPoint);
		}
	}
}
