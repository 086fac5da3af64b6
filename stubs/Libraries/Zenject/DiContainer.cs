// Stands in for Zenject's DiContainer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenject
{
	/// <summary>
	/// Holds bindings and builds objects with their [Inject] members filled. A lookup takes the
	/// nearest container (itself, then its parents) that has a match; every container gives itself
	/// for a plain DiContainer.
	/// </summary>
	public class DiContainer
	{
		private readonly DiContainer _parent;
		private readonly List<BindInfo> _bindings = new List<BindInfo>();
		private readonly List<BindInfo> _nonLazy = new List<BindInfo>();
		private bool _installed;

		public DiContainer() : this(null)
		{
		}

		private DiContainer(DiContainer parent)
		{
			_parent = parent;
			Bind<DiContainer>().FromInstance(this);
		}

		public ConcreteIdBinder<TContract> Bind<TContract>()
		{
			return new ConcreteIdBinder<TContract>(AddBinding(new[] { typeof(TContract) }, typeof(TContract)));
		}

		public FromBinder Bind(Type contractType)
		{
			return Bind(new[] { contractType });
		}

		/// <summary>
		/// One binding for several contract types; the list is copied.
		/// </summary>
		public FromBinder Bind(IEnumerable<Type> contractTypes)
		{
			return new FromBinder(AddBinding(contractTypes, null));
		}

		/// <summary>
		/// Binds TConcrete under each of its interfaces and itself, sharing one scope.
		/// </summary>
		public FromBinder BindInterfacesAndSelfTo<TConcrete>()
		{
			var type = typeof(TConcrete);
			return new FromBinder(AddBinding(type.GetInterfaces().Concat(new[] { type }), type));
		}

		public ConcreteIdBinder<TContract> Rebind<TContract>()
		{
			Unbind<TContract>();
			return Bind<TContract>();
		}

		public ConcreteIdBinder<TContract> RebindId<TContract>(object id)
		{
			UnbindId<TContract>(id);
			return Bind<TContract>().WithId(id);
		}

		/// <summary>
		/// Removes this container's bindings of the type without id.
		/// </summary>
		public void Unbind<TContract>()
		{
			Unbind(typeof(TContract));
		}

		public void Unbind(Type contractType)
		{
			UnbindId(contractType, null);
		}

		public void UnbindId<TContract>(object id)
		{
			UnbindId(typeof(TContract), id);
		}

		private void UnbindId(Type contractType, object id)
		{
			foreach (var info in _bindings.Where(x => x.Contracts.Contains(contractType) && Equals(x.Id, id)))
			{
				info.Contracts.Remove(contractType);
			}
			_bindings.RemoveAll(x => x.Contracts.Count == 0);
		}

		/// <summary>
		/// Whether this container or a parent binds the type without id.
		/// </summary>
		public bool HasBinding<TContract>()
		{
			for (var container = this; container != null; container = container._parent)
			{
				if (container._bindings.Any(x => x.Contracts.Contains(typeof(TContract)) && x.Id == null))
				{
					return true;
				}
			}
			return false;
		}

		public TContract Resolve<TContract>()
		{
			return (TContract)Resolve(typeof(TContract));
		}

		public object Resolve(Type contractType)
		{
			return ResolveId(contractType, null);
		}

		public TContract ResolveId<TContract>(object id)
		{
			return (TContract)ResolveId(typeof(TContract), id);
		}

		/// <summary>
		/// Every instance bound to the type and id, in this container and its parents.
		/// </summary>
		public List<TContract> ResolveIdAll<TContract>(object id)
		{
			var result = new List<TContract>();
			for (var container = this; container != null; container = container._parent)
			{
				foreach (var info in container.Matches(typeof(TContract), id, null))
				{
					result.Add((TContract)container.Provide(info, typeof(TContract)));
				}
			}
			return result;
		}

		public T Instantiate<T>()
		{
			return Instantiate<T>(new object[0]);
		}

		/// <summary>
		/// Builds T, bound or not, giving each argument to the first constructor parameter or
		/// [Inject] member of its type; every argument must be taken.
		/// </summary>
		public T Instantiate<T>(IEnumerable<object> extraArgs)
		{
			return (T)Create(typeof(T), extraArgs, null);
		}

		/// <summary>
		/// Fills the [Inject] fields, properties and methods of an existing object.
		/// </summary>
		public void Inject(object injectable)
		{
			Inject(injectable, new List<object>());
		}

		internal void AddNonLazy(BindInfo info)
		{
			if (_installed)
			{
				Provide(info, info.Contracts[0]);
			}
			else
			{
				_nonLazy.Add(info);
			}
		}

		/// <summary>
		/// Ends installing: builds the NonLazy bindings.
		/// </summary>
		internal void ResolveRoots()
		{
			_installed = true;
			foreach (var info in _nonLazy)
			{
				Provide(info, info.Contracts[0]);
			}
			_nonLazy.Clear();
		}

		/// <summary>
		/// Initializes each bound IInitializable once, in binding order.
		/// </summary>
		internal void Initialize()
		{
			var initializables = _bindings
				.Where(x => x.InjectedInto == null && x.Contracts.Contains(typeof(IInitializable)))
				.ToList()
				.Select(x => (IInitializable)Provide(x, typeof(IInitializable)))
				.Distinct()
				.ToList();
			foreach (var initializable in initializables)
			{
				initializable.Initialize();
			}
		}

		/// <summary>
		/// Disposes each bound IDisposable single instance already made, once, in reverse binding
		/// order; nothing is made for it. One that throws is logged, as Unity logs an error of a
		/// destroyed object, and the others are still disposed.
		/// </summary>
		internal void Dispose()
		{
			var disposables = _bindings
				.Where(x => x.InjectedInto == null && x.Contracts.Contains(typeof(IDisposable)) && x.Single && x.SingleInstance != null)
				.Select(x => (IDisposable)x.SingleInstance)
				.Distinct()
				.Reverse()
				.ToList();
			foreach (var disposable in disposables)
			{
				try
				{
					disposable.Dispose();
				}
				catch (Exception e)
				{
					UnityEngine.Debug.LogException(e);
				}
			}
		}

		private BindInfo AddBinding(IEnumerable<Type> contracts, Type concrete)
		{
			var info = new BindInfo(this, contracts) { Concrete = concrete };
			_bindings.Add(info);
			return info;
		}

		private List<BindInfo> Matches(Type contractType, object id, Type injectedInto)
		{
			return _bindings.Where(x => x.Matches(contractType, id, injectedInto)).ToList();
		}

		private object ResolveId(Type contractType, object id)
		{
			object instance;
			if (!TryResolve(contractType, id, null, out instance))
			{
				throw new InvalidOperationException("Unable to resolve " + contractType + (id == null ? "" : " with id " + id) + ".");
			}
			return instance;
		}

		/// <summary>
		/// Finds the binding in the nearest container that has one; of several there, the one with a
		/// condition wins.
		/// </summary>
		private bool TryResolve(Type contractType, object id, Type injectedInto, out object instance)
		{
			for (var container = this; container != null; container = container._parent)
			{
				var matches = container.Matches(contractType, id, injectedInto);
				if (matches.Count == 0)
				{
					continue;
				}
				if (matches.Count > 1)
				{
					matches = matches.Where(x => x.InjectedInto != null).ToList();
				}
				if (matches.Count != 1)
				{
					throw new InvalidOperationException("Found several bindings of " + contractType + (id == null ? "" : " with id " + id) + ".");
				}
				instance = container.Provide(matches[0], contractType);
				return true;
			}
			instance = null;
			return false;
		}

		private object Provide(BindInfo info, Type contractType)
		{
			if (info.HasInstance)
			{
				return info.Instance;
			}
			if (info.SubContainerInstaller != null)
			{
				var subContainer = info.SubContainer;
				if (subContainer == null)
				{
					subContainer = new DiContainer(this);
					info.SubContainerInstaller(subContainer);
					if (info.Single)
					{
						info.SubContainer = subContainer;
					}
				}
				return subContainer.Resolve(contractType);
			}
			if (info.Single && info.SingleInstance != null)
			{
				return info.SingleInstance;
			}
			return Create(info.Concrete ?? contractType, null, info.Single ? info : null);
		}

		/// <summary>
		/// Builds the type through its constructor, then injects it. A single binding keeps the
		/// instance before its members are filled, so they may refer back to it.
		/// </summary>
		private object Create(Type type, IEnumerable<object> extraArgs, BindInfo single)
		{
			var typeInfo = InjectTypeInfo.Of(type);
			if (typeInfo.Constructor == null)
			{
				throw new InvalidOperationException("Cannot build " + type + ": no usable constructor.");
			}
			var args = new List<object>(extraArgs ?? new object[0]);
			var values = typeInfo.ConstructorParams.Select(x => Value(x, type, args)).ToArray();
			var instance = typeInfo.Constructor.Invoke(values);
			if (single != null)
			{
				single.SingleInstance = instance;
			}
			Inject(instance, args);
			if (args.Count > 0)
			{
				throw new InvalidOperationException("Unused arguments building " + type + ": " + string.Join(", ", args) + ".");
			}
			return instance;
		}

		private void Inject(object injectable, List<object> args)
		{
			var type = injectable.GetType();
			var typeInfo = InjectTypeInfo.Of(type);
			foreach (var member in typeInfo.Members)
			{
				bool found;
				var value = Value(member, type, args, out found);
				if (found)
				{
					member.Setter(injectable, value);
				}
			}
			foreach (var method in typeInfo.Methods)
			{
				method.Item1.Invoke(injectable, method.Item2.Select(x => Value(x, type, args)).ToArray());
			}
		}

		private object Value(InjectableInfo injectable, Type injectedInto, List<object> args)
		{
			bool found;
			var value = Value(injectable, injectedInto, args, out found);
			if (!found && injectable.MemberType.IsValueType)
			{
				return Activator.CreateInstance(injectable.MemberType);
			}
			return value;
		}

		/// <summary>
		/// An unused argument of the type, else the bound instance; missing is an error unless
		/// optional.
		/// </summary>
		private object Value(InjectableInfo injectable, Type injectedInto, List<object> args, out bool found)
		{
			var argIndex = args.FindIndex(x => injectable.MemberType.IsInstanceOfType(x));
			if (argIndex >= 0)
			{
				var arg = args[argIndex];
				args.RemoveAt(argIndex);
				found = true;
				return arg;
			}
			object value;
			found = TryResolve(injectable.MemberType, injectable.Identifier, injectedInto, out value);
			if (!found && !injectable.Optional)
			{
				throw new InvalidOperationException("Unable to resolve " + injectable.MemberType + (injectable.Identifier == null ? "" : " with id " + injectable.Identifier) + " while building " + injectedInto + ".");
			}
			return value;
		}
	}
}
