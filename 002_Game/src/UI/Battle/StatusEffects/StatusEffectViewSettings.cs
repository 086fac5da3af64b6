using System;
using BattleMechs.Client.Game;
using Game.Actor;
using Game.Common;
using Game.Weapon;
using UnityEngine;

namespace UI.Battle.StatusEffects
{
	/// <summary>
	/// How the battle markers show one effect kind: its priority among the active effects, when it
	/// is played, whether off-screen markers show it and on whom.
	/// </summary>
	[Serializable]
	public class StatusEffectViewSettings
	{
		/// <summary>
		/// What plays the effect on a marker: its appearance, or each hit the local player lands on
		/// the affected mech.
		/// </summary>
		public enum AppearanceReason
		{
			NewEffect,
			HitForAffected
		}

		[SerializeField] EffectKind _kind;
		[SerializeField] int _priority;
		[SerializeField] AppearanceReason _reason;
		[SerializeField] bool _showIfOutOfScreen;
		[SerializeField] bool _onlyOnPlayerTarget;
		[SerializeField] Sprite _icon;

		public StatusEffectViewSettings(EffectKind kind)
		{
			_kind = kind;
		}

		public EffectKind Kind { get { return _kind; } }

		/// <summary>
		/// The higher wins when a mech carries several effects.
		/// </summary>
		public int Priority { get { return _priority; } }

		public AppearanceReason Reason { get { return _reason; } }

		public bool ShowIfOutOfScreen { get { return _showIfOutOfScreen; } }

		public Sprite Icon { get { return _icon; } }

		/// <summary>
		/// Whether the effect is shown on this mech: always, or only while it is the local player's
		/// current target when so set.
		/// </summary>
		public bool VisibleFor(Mech mech)
		{
			if (!_onlyOnPlayerTarget)
			{
				return true;
			}
			var targetController = Iface.FindIface<ITargetController>(PlayerActor.instance);
			var target = targetController != null ? targetController.Target : null;
			return mech != null && target != null && ReferenceEquals(Iface.FindIface<IActor>(target), mech);
		}
	}
}
