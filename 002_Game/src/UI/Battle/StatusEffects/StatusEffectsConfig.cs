using System.Collections.Generic;
using BattleMechs.Client.Game;
using Game.Match;
using UnityEngine;

namespace UI.Battle.StatusEffects
{
	/// <summary>
	/// The battle markers' settings of every effect kind; a kind not listed gets the defaults.
	/// </summary>
	public class StatusEffectsConfig : ScriptableObject
	{
		[SerializeField] bool _enabled = true;
		[SerializeField] StatusEffectViewSettings[] _settings = new StatusEffectViewSettings[0];

		/// <summary>
		/// Off, the markers show no effects at all.
		/// </summary>
		public bool Enabled { get { return _enabled; } }

		public StatusEffectViewSettings GetSettingsOrDefault(EffectKind kind)
		{
			for (var i = 0; i < _settings.Length; i++)
			{
				if (_settings[i].Kind == kind)
				{
					return _settings[i];
				}
			}
			return new StatusEffectViewSettings(kind);
		}

		/// <summary>
		/// Of the effects shown on this mech, the one of highest priority (the first of equals);
		/// null when none is.
		/// </summary>
		public IStatusEffect GetHighestActorMarkerPriorityKind(Mech target, IEnumerable<IStatusEffect> effects)
		{
			IStatusEffect highest = null;
			var highestPriority = int.MinValue;
			foreach (var effect in effects)
			{
				var settings = GetSettingsOrDefault(effect.Kind);
				if (settings.VisibleFor(target) && (highest == null || settings.Priority > highestPriority))
				{
					highest = effect;
					highestPriority = settings.Priority;
				}
			}
			return highest;
		}
	}
}
