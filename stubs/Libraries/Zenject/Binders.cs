// Stands in for Zenject's fluent binders (ConcreteIdBinderGeneric, FromBinder, ScopeConditionCopyNonLazyBinder, SubContainerBinder).
using System;

namespace Zenject
{
	/// <summary>
	/// Where a binding's instances come from, their scope and condition.
	/// </summary>
	public class FromBinder
	{
		internal FromBinder(BindInfo info)
		{
			Info = info;
		}

		internal BindInfo Info { get; private set; }

		/// <summary>
		/// Gives this instance for every contract; it is not injected.
		/// </summary>
		public FromBinder FromInstance(object instance)
		{
			foreach (var contract in Info.Contracts)
			{
				if (instance != null && !contract.IsInstanceOfType(instance))
				{
					throw new InvalidOperationException(instance.GetType() + " is not a " + contract + ".");
				}
			}
			Info.HasInstance = true;
			Info.Instance = instance;
			return this;
		}

		public SubContainerBinder FromSubContainerResolve()
		{
			return new SubContainerBinder(this);
		}

		/// <summary>
		/// One instance for the binding, built on first resolve.
		/// </summary>
		public FromBinder AsSingle()
		{
			Info.Single = true;
			return this;
		}

		/// <summary>
		/// A new instance for every resolve (the default).
		/// </summary>
		public FromBinder AsTransient()
		{
			Info.Single = false;
			return this;
		}

		public FromBinder WhenInjectedInto(Type target)
		{
			Info.InjectedInto = target;
			return this;
		}

		public FromBinder WhenInjectedInto<T>()
		{
			return WhenInjectedInto(typeof(T));
		}

		/// <summary>
		/// Builds the instance when the container is installed, or now if it already is.
		/// </summary>
		public void NonLazy()
		{
			Info.Owner.AddNonLazy(Info);
		}
	}

	/// <summary>
	/// The start of Bind&lt;TContract&gt;: an id and the type built.
	/// </summary>
	public class ConcreteIdBinder<TContract> : FromBinder
	{
		internal ConcreteIdBinder(BindInfo info) : base(info)
		{
		}

		public ConcreteIdBinder<TContract> WithId(object id)
		{
			Info.Id = id;
			return this;
		}

		public FromBinder To<TConcrete>() where TConcrete : TContract
		{
			Info.Concrete = typeof(TConcrete);
			return this;
		}
	}

	/// <summary>
	/// Resolves the contract types from a sub-container that a method fills.
	/// </summary>
	public class SubContainerBinder
	{
		private readonly FromBinder _binder;

		internal SubContainerBinder(FromBinder binder)
		{
			_binder = binder;
		}

		/// <summary>
		/// The method gets a new child of the binding's container; AsSingle keeps that child.
		/// </summary>
		public FromBinder ByMethod(Action<DiContainer> installMethod)
		{
			_binder.Info.SubContainerInstaller = installMethod;
			return _binder;
		}
	}
}
