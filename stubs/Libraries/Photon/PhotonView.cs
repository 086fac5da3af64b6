// Stands in for PUN's PhotonView: sends RPCs; here the only player is the local one, so an RPC runs here or nowhere.
using System;
using System.Reflection;
using UnityEngine;

public class PhotonView : MonoBehaviour
{
	private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	/// <summary>
	/// The view's number in the room, as its owner gave it.
	/// </summary>
	public int viewID;

	/// <summary>
	/// All, AllBuffered and MasterClient run the method here at once (the local player is the
	/// master of its room); Others reach nobody.
	/// </summary>
	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		if (target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered)
			return;
		ExecuteRpc(methodName, parameters);
	}

	/// <summary>
	/// Runs here if the target is the local player; no other player is there to get it.
	/// </summary>
	public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
	{
		if (targetPlayer == PhotonNetwork.player)
			ExecuteRpc(methodName, parameters);
	}

	/// <summary>
	/// Calls the [RPC] method of this name on each behaviour of the object, with a
	/// PhotonMessageInfo added when the method takes one last.
	/// </summary>
	private void ExecuteRpc(string methodName, object[] parameters)
	{
		parameters = parameters ?? new object[0];
		var info = new PhotonMessageInfo(PhotonNetwork.player);
		bool found = false;
		foreach (var behaviour in GetComponents<MonoBehaviour>())
		{
			var method = FindRpc(behaviour.GetType(), methodName, parameters.Length);
			if (method == null)
				continue;
			found = true;
			object[] args = parameters;
			if (method.GetParameters().Length > parameters.Length)
			{
				args = new object[parameters.Length + 1];
				parameters.CopyTo(args, 0);
				args[parameters.Length] = info;
			}
			try
			{
				method.Invoke(behaviour, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}
		if (!found)
			Debug.LogError("PhotonView on '" + name + "' has no method \"" + methodName + "\" marked with the [RPC] attribute that takes " + parameters.Length + " argument(s)");
	}

	private static MethodInfo FindRpc(Type type, string methodName, int argumentCount)
	{
		for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
		{
			foreach (var method in type.GetMethods(AnyInstance))
			{
				if (method.Name != methodName || !Attribute.IsDefined(method, typeof(RPC), true))
					continue;
				var parameters = method.GetParameters();
				if (parameters.Length == argumentCount ||
				    parameters.Length == argumentCount + 1 && parameters[argumentCount].ParameterType == typeof(PhotonMessageInfo))
					return method;
			}
		}
		return null;
	}
}

namespace Photon
{
	/// <summary>
	/// The view under the name some files import it by.
	/// </summary>
	public class PhotonView : global::PhotonView
	{
	}
}
