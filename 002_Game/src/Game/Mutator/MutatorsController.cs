using System;
using System.Collections.Generic;

namespace Game.Mutator
{
	/// <summary>
	/// Keeps the mutator components injected with it by id and applies or reverts their mutators
	/// as the components are switched on and off.
	/// </summary>
	public class MutatorsController
	{
		private readonly Dictionary<Guid, BaseMutatorComponent> _components = new Dictionary<Guid, BaseMutatorComponent>();

		/// <summary>
		/// Registers the component and lets it build its mutators.
		/// </summary>
		public void AddMutatorComponent(BaseMutatorComponent component)
		{
			_components[component.id] = component;
			component.InitializeMutators();
		}

		/// <summary>
		/// Applies each of the component's mutators that allows it.
		/// </summary>
		public void ApplyMutatorComponent(BaseMutatorComponent component)
		{
			if (!_components.ContainsKey(component.id))
			{
				return;
			}

			foreach (Mutator mutator in component.mutators)
			{
				if (mutator.ModificationAllowed())
				{
					mutator.ApplyModification();
				}
			}
		}

		/// <summary>
		/// Removes the component's mutators in the reverse order of applying.
		/// </summary>
		public void RevertMutatorComponent(BaseMutatorComponent component)
		{
			if (!_components.ContainsKey(component.id))
			{
				return;
			}

			for (int i = component.mutators.Count - 1; i >= 0; --i)
			{
				component.mutators[i].RemoveModification();
			}
		}
	}
}
