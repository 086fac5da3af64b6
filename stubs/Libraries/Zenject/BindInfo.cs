// Stands in for Zenject's BindInfo and providers: what one Bind statement registered and how it gives instances.
using System;
using System.Collections.Generic;

namespace Zenject
{
	/// <summary>
	/// One binding: its contract types, id, condition and where its instances come from.
	/// </summary>
	internal sealed class BindInfo
	{
		public BindInfo(DiContainer owner, IEnumerable<Type> contracts)
		{
			Owner = owner;
			Contracts = new List<Type>(contracts);
		}

		public DiContainer Owner { get; private set; }

		public List<Type> Contracts { get; private set; }

		public object Id;

		/// <summary>
		/// The type built; null builds the contract type asked for.
		/// </summary>
		public Type Concrete;

		public bool HasInstance;

		public object Instance;

		public Action<DiContainer> SubContainerInstaller;

		public bool Single;

		/// <summary>
		/// Only objects of this type (or derived) receive the binding.
		/// </summary>
		public Type InjectedInto;

		/// <summary>
		/// The instance or sub-container kept by AsSingle, shared by every contract type.
		/// </summary>
		public object SingleInstance;

		public DiContainer SubContainer;

		public bool Matches(Type contract, object id, Type injectedInto)
		{
			return Contracts.Contains(contract)
				&& Equals(Id, id)
				&& (InjectedInto == null || (injectedInto != null && InjectedInto.IsAssignableFrom(injectedInto)));
		}
	}
}
