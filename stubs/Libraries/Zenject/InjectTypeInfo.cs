// Stands in for Zenject's reflection of a type: what the container fills in it and how it is built.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Zenject
{
	/// <summary>
	/// The constructor a type is built with and its [Inject] members, base classes first.
	/// </summary>
	internal sealed class InjectTypeInfo
	{
		private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private static readonly ConcurrentDictionary<Type, InjectTypeInfo> Cache = new ConcurrentDictionary<Type, InjectTypeInfo>();

		public ConstructorInfo Constructor { get; private set; }

		public List<InjectableInfo> ConstructorParams { get; private set; }

		public List<InjectableInfo> Members { get; private set; }

		public List<Tuple<MethodInfo, List<InjectableInfo>>> Methods { get; private set; }

		public static InjectTypeInfo Of(Type type)
		{
			return Cache.GetOrAdd(type, Build);
		}

		private static InjectTypeInfo Build(Type type)
		{
			var info = new InjectTypeInfo
			{
				Members = new List<InjectableInfo>(),
				Methods = new List<Tuple<MethodInfo, List<InjectableInfo>>>()
			};
			var hierarchy = new List<Type>();
			for (var t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				hierarchy.Insert(0, t);
			}
			foreach (var t in hierarchy)
			{
				foreach (var field in t.GetFields(Declared))
				{
					var attr = field.GetCustomAttribute<InjectAttribute>();
					if (attr != null)
					{
						info.Members.Add(new InjectableInfo(field.FieldType, attr.Id, attr.Optional, field.SetValue));
					}
				}
				foreach (var property in t.GetProperties(Declared))
				{
					var attr = property.GetCustomAttribute<InjectAttribute>();
					if (attr != null)
					{
						var setter = property.GetSetMethod(true);
						info.Members.Add(new InjectableInfo(property.PropertyType, attr.Id, attr.Optional, (obj, value) => setter.Invoke(obj, new[] { value })));
					}
				}
				foreach (var method in t.GetMethods(Declared))
				{
					var attr = method.GetCustomAttribute<InjectAttribute>();
					if (attr != null)
					{
						info.Methods.Add(Tuple.Create(method, Params(method)));
					}
				}
			}
			if (!type.IsAbstract)
			{
				info.Constructor = ChooseConstructor(type);
				info.ConstructorParams = info.Constructor == null ? new List<InjectableInfo>() : Params(info.Constructor);
			}
			return info;
		}

		/// <summary>
		/// The [Inject] constructor, else the public one with the fewest parameters.
		/// </summary>
		private static ConstructorInfo ChooseConstructor(Type type)
		{
			var all = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return all.FirstOrDefault(x => x.IsDefined(typeof(InjectAttribute)))
				?? all.Where(x => x.IsPublic).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
		}

		/// <summary>
		/// Every parameter gets a null identifier and is optional only when it has a default value.
		/// Zenject also reads [Inject(Id = ...)] and [InjectOptional] on constructor and method
		/// parameters, and both are ignored here.
		/// </summary>
		private static List<InjectableInfo> Params(MethodBase method)
		{
			return method.GetParameters()
				.Select(x => new InjectableInfo(x.ParameterType, null, x.IsOptional, null))
				.ToList();
		}
	}
}
