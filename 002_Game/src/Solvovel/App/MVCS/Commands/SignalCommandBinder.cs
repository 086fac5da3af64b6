/*
 * Turns signal dispatches into runs of bound commands. Bind registers the signal as a single
 * instance in the context container, subscribes ReactTo, and binds each command type as a
 * transient ICommand in the sub-container, with the signal instance as its id. On dispatch,
 * ReactTo binds the signal's arguments by type for injection into each command, resolves fresh
 * commands, executes them, and then unbinds those argument types.
 */
using System;
using System.Collections.Generic;
using Solvovel.App.MVCS.Installer;
using strange.extensions.signal.api;
using strange.extensions.signal.impl;
using Zenject;

namespace Solvovel.App.MVCS.Commands
{
	public class SignalCommandBinder : ICommandBinder
	{
		[Inject(Id = MVCSInstallerKeys.ContextContainer)]
		private DiContainer _container;

		[Inject]
		private DiContainer _subContainer;

		private readonly Dictionary<object, List<Type>> _bindings = new Dictionary<object, List<Type>>();

		public void Bind<TSignalType, TCommandType>() where TSignalType : BaseSignal where TCommandType : ICommand
		{
			{
			if (!_container.HasBinding<TSignalType>())
			{
				_container.Bind<TSignalType>().AsSingle();
			}

			var signal = _container.Resolve<TSignalType>();
			// The subscription passes the signal instance and its arguments to ReactTo. That
			// instance is also the key for _bindings and the id for the command bindings.
			signal.AddListener(ReactTo);
			List<Type> bindedCommands;
			if (!_bindings.TryGetValue(signal, out bindedCommands))
			{
				bindedCommands = new List<Type>();
				_bindings.Add(signal, bindedCommands);
			}

			var commandType = typeof(TCommandType);
			bindedCommands.Add(commandType);
			_subContainer.Bind<ICommand>().WithId(signal).To<TCommandType>().AsTransient();
		}
		}

		private void ReactTo(IBaseSignal signal, object[] arg2)
		{
			var cmds = _bindings[signal];
			var signalTypes = signal.GetTypes();
			foreach (var cmd in cmds)
			{
				PrepareCommandInjections(cmd, arg2, signalTypes);
			}
			// Commands are transient, so every dispatch gets new instances with that dispatch's
			// arguments injected.
			var injectedCommands = _subContainer.ResolveIdAll<ICommand>(signal);
			try
			{
				injectedCommands.ForEach(x =>
				{
					x.Execute();
				});
			}
			finally
			{
				// The argument bindings are removed even if a command throws, so the next dispatch
				// can bind new values for the same types.
				foreach (var signalType in signalTypes)
				{
					_subContainer.Unbind(signalType);
				}
			}
		}

		protected void PrepareCommandInjections(Type cmd, object data, List<Type> signalTypes)
		{
			
			if (data != null)
			{
				// Each declared signal type takes the first remaining value assignable to it, and
				// that value is then used up. For example, a Signal<string> dispatched with "x"
				// binds the string "x" for injection into the command only.
				var asItems = (object[]) data;
				var bindedTypes = new HashSet<Type>();
				var runtimeValues = new List<object>(asItems);
				foreach (var signalType in signalTypes)
				{
					if (!bindedTypes.Contains(signalType))
					{
						var isSuccess = false;
						foreach (var value in runtimeValues)
						{
							if (value == null)
							{
								// A null argument throws as soon as the loop reaches it, before
								// any type match is tried.
								throw new SignalException("SignalCommandBinder attempted to bind a null value from a signal to Command: " + cmd + " to type: " + signalType, SignalExceptionType.COMMAND_NULL_INJECTION);
							}
							if (signalType.IsAssignableFrom(value.GetType()))
							{
								_subContainer.Bind(signalType).FromInstance(value).WhenInjectedInto(cmd).NonLazy();
								bindedTypes.Add(signalType);
								runtimeValues.Remove(value);
								isSuccess = true;
								break;
							}
						}
						if (!isSuccess)
						{
							throw new SignalException("Could not find an unused injectable value to inject in to Command: " + cmd + " for Type: " + signalType, SignalExceptionType.COMMAND_VALUE_NOT_FOUND);
						}
						continue;
					}
					// This is reached when a type appears twice in the signal's type list, because
					// the first occurrence already bound a value.
					throw new SignalException("SignalCommandBinder: You have attempted to map more than one value of type: " + signalType + " in Command: " + cmd + ". Only the first value of a type will be injected. You may want to place your values in a VO, instead.", SignalExceptionType.COMMAND_VALUE_CONFLICT);
				}
			}
		}
	}
}
