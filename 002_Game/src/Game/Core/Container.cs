/*
 * Reflection-based holder for Service controllers. Build creates one controller for each field
 * marked WRInject and for each type added through Register. Resolve fills WRInject properties and
 * fields of an object by asking App for a controller of each member's type across all active
 * contexts. Calls are expected in the order Build, Resolve, Begin and End. End clears the
 * container's injected fields, ends and disposes every controller, and forces a garbage
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Game.Core
{
	/// <summary>
	/// Marks a field or property that Resolve fills with a controller of the member's type; Build
	/// also uses it to pick the controller types to create.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class WRInjectAttribute : Attribute
	{
		public WRInjectAttribute()
		{
		}
	}

	public class Container
	{
		protected List<Type> _types = new List<Type>();
		protected List<Service> _controllers = new List<Service>();

		public Container()
		{
			
		}
		
		public Service FindController(Type type)
		{
			foreach (var controller in _controllers)
			{
				// Matching uses exact type equality, so a controller is found only under its
				// concrete type.
				if (controller.GetType().Equals(type))
				{
					return controller;
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Build only creates instances. The container's own marked fields are filled later, when
		/// the container itself is passed to Resolve. Each field type needs a public parameterless
		/// constructor and must be a Service, or this throws.
		/// </summary>
		public virtual void Build()
		{
			var fields = GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
			
			foreach (var f in fields)
			{
				var attrs = f.GetCustomAttributes(typeof(WRInjectAttribute), true);
				if (attrs.Length > 0)
				{
					_types.Add(f.FieldType);
				}
			}

			foreach (var i in _types)
			{
				var inst = (Service) Activator.CreateInstance(i);
				_controllers.Add(inst);
			}
		}
		
		public void Resolve()
		{
			foreach (var controller in _controllers)
			{
				Resolve(controller);
			}
		}
		
		public virtual void Begin()
		{
			foreach (var controller in _controllers)
			{
				controller.Begin();
			}
		}

		public virtual void End()
		{
			var fields = GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);

			foreach (var f in fields)
			{
				var attrs = f.GetCustomAttributes(typeof(WRInjectAttribute), true);
				if (attrs.Length > 0)
				{
					f.SetValue(this, null);
				}
			}
			
			// Exceptions from End are swallowed so that one failing controller does not keep the
			// others from ending.
			for (int i = 0; i < _controllers.Count; ++i)
			{
				try
				{
					_controllers[i].End();
				}
				catch (Exception e)
				{
				}
			}

			// Disposal is not guarded, so an exception here leaves later controllers undisposed.
			// The list keeps its length, with null entries.
			for (int i = 0; i < _controllers.Count; ++i)
			{
				_controllers[i].Dispose();
				_controllers[i] = null;
			}

			GC.Collect();
		}
		
		public void Resolve(object to)
		{
			// Objects whose Equals reports null are skipped, which is how destroyed Unity objects
			// compare.
			if (to.Equals(null))
			{
				return;
			}

			var properties = to.GetType().GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);

			foreach (var f in properties)
			{
				var attrs = f.GetCustomAttributes(typeof(WRInjectAttribute), true);
				if (attrs.Length > 0)
				{
					this.InjectTo(to, f);
				}
			}

			var fields = to.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
			
			foreach (var f in fields)
			{
				var attrs = f.GetCustomAttributes(typeof(WRInjectAttribute), true);
				if (attrs.Length > 0)
				{
					this.InjectTo(to, f);
				}
			}
		}

		protected void Register<T>() where T: Service
		{
			_types.Add(typeof(T));
		}
		
		private void InjectTo(System.Object to, PropertyInfo property)
		{
			var type = property.PropertyType;
			// The lookup goes through App, not this container, so a controller from any active
			// context can be injected. When none is found, the member is left unchanged.
			var instance = App.Instance.FindController(type);
			if (instance == null)
				return;

			property.SetValue(to, instance, null);
		}

		private void InjectTo(System.Object to, FieldInfo field)
		{
			var type = field.FieldType;
			var instance = App.Instance.FindController(type);
			if (instance == null)
				return;

			field.SetValue(to, instance);
		}
	}
}
