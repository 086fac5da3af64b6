using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Game.Network
{
	/// <summary>
	/// The client's RPC methods (those marked [RPC]): their names in ordinal order, so that every
	/// client of one build numbers them alike.
	/// </summary>
	public static class RPCDispatcher
	{
		private static string[] _rpcMethodNames;

		public static string[] RpcMethodNames
		{
			get { return _rpcMethodNames ?? (_rpcMethodNames = FindRpcMethodNames()); }
		}

		private static string[] FindRpcMethodNames()
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			return typeof(RPCDispatcher).Assembly.GetTypes()
				.SelectMany(t => t.GetMethods(flags))
				.Where(m => m.IsDefined(typeof(RPC), false))
				.Select(m => m.Name)
				.Distinct()
				.OrderBy(n => n, StringComparer.Ordinal)
				.ToArray();
		}
	}
}
