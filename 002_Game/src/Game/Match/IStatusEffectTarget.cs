using System;
using System.Collections.Generic;
using BattleMechs.Client.Game;
using Game.Actor;

namespace Game.Match
{
	/// <summary>
	/// An actor that status effects land on: its active effects and the events of their changes.
	/// </summary>
	public interface IStatusEffectTarget
	{
		IEnumerable<IStatusEffect> ActiveEffects { get; }

		/// <summary>
		/// Raised whenever the set of active effects changes.
		/// </summary>
		event Action Changed;

		event Action<IStatusEffect> EffectAdded;

		/// <summary>
		/// An effect of this kind was blocked by an immunity; the actor is the one who applied it.
		/// </summary>
		event Action<EffectKind, IActor> AvoidedEffectWithImmune;

		bool HasEffect(EffectKind kind);
	}
}
