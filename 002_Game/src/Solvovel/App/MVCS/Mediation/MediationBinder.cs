/*
 * Creates a mediator for each added view. Bind maps a view type to a mediator type. OnAdded binds
 * the view under its class chain for injection into that mediator only, resolves a fresh mediator,
 * and unbinds those types right away. OnRemoved calls OnRemove and forgets the mediator.
 */
using System;
using System.Collections.Generic;
using Zenject;
using Type = System.Type;

namespace Solvovel.App.MVCS.Mediation
{
	public class MediationBinder : IMediationBinder
	{
		[Inject]
		private DiContainer _subContainer;

		private readonly Dictionary<Type, Type> _bindings = new Dictionary<Type, Type>();
		private readonly Dictionary<IView, IMediator> _activeMediators = new Dictionary<IView, IMediator>();
		private readonly List<Type> _parentTypes = new List<Type>();

		public void Bind<TView, TMediator>()
			where TView : IView
			where TMediator : IMediator
		{
			Type viewType = typeof (TView);
			Type mediatorType = typeof (TMediator);
			if (_bindings.ContainsKey(viewType))
				throw new ArgumentException(string.Format("View with type [{0}] already binded!", viewType));
			_bindings.Add(viewType, mediatorType);

			if(!_subContainer.HasBinding<TMediator>())
				_subContainer.Bind<TMediator>().AsTransient();
		}

		public void OnAdded(IView view)
		{
			var viewType = view.GetType();
			// The lookup uses the exact runtime type, and a view type that was never bound throws
			// KeyNotFoundException.
			var mediatorType = _bindings[viewType];
			// Hacky feature of Zenject, you cant bind multiple instances as create both types
			GetParentTypes(viewType, _parentTypes);
			_subContainer.Bind(_parentTypes)
				.FromInstance(view)
				.WhenInjectedInto(mediatorType)
				.NonLazy();
			var mediator = (IMediator)_subContainer.Resolve(mediatorType);
			_parentTypes.ForEach(x =>
			{
				// These bindings last only for this one resolve, so the next view can bind its own
				// instance under the same types.
				_subContainer.Unbind(x);
			});

			// Adding the same view twice throws, because Dictionary.Add rejects duplicate keys.
			_activeMediators.Add(view, mediator);
			mediator.OnRegister();
		}


		private void GetParentTypes(Type type, ICollection<Type> buffer)
		{
			buffer.Clear();
			for (var t = type; t != null; t = t.BaseType)
			{
				buffer.Add(t);
			}
		}

		public void OnRemoved(IView view)
		{
			IMediator mediator;
			if (!_activeMediators.TryGetValue(view, out mediator))
				throw new ArgumentException(string.Format("Undefined mediator binding for view [{0}]", view));
			mediator.OnRemove();
			_activeMediators.Remove(view);
		}
	}
}
