/*
 * Lazily created singleton that owns the game's named contexts. The constructor registers four
 * context types by name, creates a persistent AppMonoBehaviour, and begins ApplicationContext.
 * Beginning a context builds it, records it as active, injects into it through ApplicationContext,
 * resolves its controllers, begins it, and posts that context type's BegunContextMessage.
 * Controller and context lookups search every active context in dictionary enumeration order.
 */
using System;
using System.Collections.Generic;
using Game.Core;
using Game.Mail;
using RSG;
using UnityEngine;
using Object = System.Object;


namespace Game.Core
{
	public class App
	{
		private static App _instance = null;
		private static bool _initialized;

		private App()
		{
			// Set before any context starts: injection calls App.Instance during construction, and
			// with _instance still null the getter would construct a second App.
			_instance = this;

			var go = new GameObject("AppMonoBehaviour");
			go.AddComponent<AppMonoBehaviour>();
			GameObject.DontDestroyOnLoad(go);

			AddContext("ApplicationContext", typeof(ApplicationContext));
			AddContext("MenuContext", typeof(MenuContext));
			AddContext("MatchContext", typeof(MatchContext));
			AddContext("PlayerContext", typeof(PlayerContext));
			
			// ApplicationContext must be active before any other context begins, because Resolve
			// routes all injection through it. If it is missing, FindContext returns null and
			// Resolve throws.
			BeginContext("ApplicationContext");

			Promise.UnhandledException += UnhandledExceptionHandler;
		}

		public static App Instance
		{
			get
			{
				// _initialized makes the constructor run at most once per process.
				if (_instance == null && !_initialized)
				{
					_instance = new App();
					_initialized = true;
				}

				return _instance;
			}
		}

		/// <summary>
		/// One message per registered context type, created at registration and reused each time
		/// that type begins.
		/// </summary>
		readonly Dictionary<Type, BegunContextMessage> _contextMessages =
			new Dictionary<Type, BegunContextMessage>();

		private Dictionary<string, Type> _contexts = new Dictionary<string, Type>();
		private Dictionary<string, Context> _activeContexts = new Dictionary<string, Context>();


		private void UnhandledExceptionHandler(object sender, ExceptionEventArgs e)
		{
		}

		/// <summary>
		/// Starts a context that the caller has already created. The name must not be active yet,
		/// and the instance's type must be registered, or the dictionary accesses throw.
		/// </summary>
		public void StartContext(string contextName, Context instance)
		{
			instance.Build();

			_activeContexts.Add(contextName, instance);

			this.Resolve(instance);
			instance.Resolve();
			
			instance.Begin();
			MailMessenger.AddMessageToInbox(_contextMessages[instance.GetType()]);
		}
		
		public Type GetContextType(string contextName)
		{
			return _contexts[contextName];
		}
		
		/// <summary>
		/// An unregistered name throws KeyNotFoundException. Beginning a name that is still active
		/// throws ArgumentException at the Add.
		/// </summary>
		public void BeginContext(string contextName)
		{
			var type = _contexts[contextName];

			var context = (Context) Activator.CreateInstance(type);
			context.Build();

			_activeContexts.Add(contextName, context);

			this.Resolve(context);
			context.Resolve();
			
			context.Begin();
			MailMessenger.AddMessageToInbox(_contextMessages[type]);
		}

		/// <summary>
		/// Ending an unknown or already ended name does nothing.
		/// </summary>
		public void EndContext(string contextName)
		{
			Context context = null;
			_activeContexts.TryGetValue(contextName, out context);
			if (context != null)
			{
				context.End();
			}
			_activeContexts.Remove(contextName);
		}

		public Service FindController(Type type)
		{
			foreach (var context in _activeContexts)
			{
				// Each context matches exact runtime types only, so asking for a base class or an
				// interface finds nothing.
				var controller = context.Value.FindController(type);
				if (controller != null)
				{
					return controller;
				}
			}

			return null;
		}

		public T FindController<T>() where T : Service
		{
			return (T) FindController(typeof(T)); 
		}

		public Context FindContext(string name)
		{
			Context result;
			_activeContexts.TryGetValue(name, out result);
			return result;
		}

		public Context FindContext<T>()
		{
			foreach (var activeContext in _activeContexts)
			{
				// Uses "is", so a subclass of T also matches.
				if (activeContext.Value is T)
				{
					return activeContext.Value;
				}
			}
			return null;
		}


		public void Resolve(System.Object o)
		{
			var appContext = this.FindContext<ApplicationContext>();
			appContext.Resolve(o);
		}
		
		private void AddContext(string name, Type type)
		{
			_contexts.Add(name, type);
			_contextMessages.Add(type, new BegunContextMessage(type));
		}
	}
}
