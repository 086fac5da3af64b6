using System;
using Game.Core;
using UnityEngine;

namespace Game.Resource
{
	/// <summary>
	/// Handle of one resource being made (see ResourceProviderExtensions.MakeAsync): released, or
	/// with its owner object destroyed, it delivers nothing and the made resource is destroyed.
	/// </summary>
	public class ResourceHolder : Holder
	{
		private readonly GameObject _owner;
		private readonly bool _hasOwner;

		public ResourceHolder(GameObject owner)
		{
			_owner = owner;
			_hasOwner = !ReferenceEquals(owner, null);
		}

		/// <summary>
		/// Hands the made resource on once, or destroys it when nobody waits for it any more.
		/// </summary>
		internal void Deliver<TResource>(TResource resource, Action<ResourceHolder, TResource> onMade) where TResource : class, IResource
		{
			if (_hasOwner && _owner == null)
			{
				this.SafeRelease();
			}
			if (this.SafeCheck())
			{
				this.SafeRelease();
				onMade(this, resource);
				return;
			}
			var component = resource as Component;
			if (component != null)
			{
				UnityEngine.Object.Destroy(component.gameObject);
			}
		}
	}
}
