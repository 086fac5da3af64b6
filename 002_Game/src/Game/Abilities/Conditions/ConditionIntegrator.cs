using System;
using Scripts.Utils;
using UnityEngine;

namespace Game.Abilities.Conditions
{
	/// <summary>
	/// Folds several serialized conditions into one State by its aggregation rule and raises its
	/// own change event only when that State flips. No conditions gives true.
	/// </summary>
	[Serializable]
	public class ConditionIntegrator
	{
		[SerializeField]
		private Condition[] _conditions;
		[SerializeField]
		private ConditionAggregationRule _rule;

		private bool _state;

		public event Action<bool> StateChanged;

		public bool State
		{
			get { return _state; }
			private set
			{
				if (_state == value)
				{
					return;
				}

				_state = value;
				StateChanged.SafeInvoke(_state);
			}
		}

		/// <summary>
		/// The listener is subscribed first, so it also hears the starting value when it is true.
		/// </summary>
		public void Init(NetworkAbilityCustomizable ability, Action<bool> onStateChanged)
		{
			StateChanged += onStateChanged;

			if (_conditions != null)
			{
				for (int i = 0; i < _conditions.Length; i++)
				{
					if (_conditions[i] != null)
					{
						_conditions[i].Init(ability);
						_conditions[i].StateChanged += OnConditionChanged;
					}
				}
			}

			OnConditionChanged(false);
		}

		/// <summary>
		/// Listeners hear the combined state again when it holds: one switched off since
		/// (ContinuousShootComponent stops its shots) starts over with it.
		/// </summary>
		public void Activate()
		{
			ForEach(c => c.Activate());
			if (State)
			{
				StateChanged.SafeInvoke(true);
			}
		}

		public void Deactivate()
		{
			ForEach(c => c.Deactivate());
		}

		public void Dispose()
		{
			ForEach(c => c.StateChanged -= OnConditionChanged);
			StateChanged = null;
		}

		private void ForEach(Action<Condition> action)
		{
			if (_conditions == null)
			{
				return;
			}

			for (int i = 0; i < _conditions.Length; i++)
			{
				if (_conditions[i] != null)
				{
					action(_conditions[i]);
				}
			}
		}

		/// <summary>
		/// The argument is ignored: every condition is read again under the rule.
		/// </summary>
		private void OnConditionChanged(bool changed)
		{
			int total = 0;
			int trueCount = 0;
			ForEach(c =>
			{
				total++;
				if (c.State)
				{
					trueCount++;
				}
			});

			switch (_rule)
			{
				case ConditionAggregationRule.AllTrue:
					State = trueCount == total;
					break;
				case ConditionAggregationRule.AllFalse:
					State = trueCount == 0;
					break;
				case ConditionAggregationRule.AtLeastOneTrue:
					State = total == 0 || trueCount > 0;
					break;
				default:
					State = total == 0 || trueCount < total;
					break;
			}
		}
	}
}
