using System;
using UnityEngine;

namespace Game.Resource
{
	/// <summary>
	/// Makes that can be called off: the holder they return stops the delivery.
	/// </summary>
	public static class ResourceProviderExtensions
	{
		/// <summary>
		/// Makes the resource of the id; onMade gets it (null for an unknown id) unless the holder is
		/// released or the owner object destroyed first. A null owner ties the make to nothing.
		/// </summary>
		public static ResourceHolder MakeAsync<TResource>(this IResourceProvider<TResource> provider, string id, Action<ResourceHolder, TResource> onMade, GameObject owner) where TResource : class, IResource
		{
			var holder = new ResourceHolder(owner);
			provider.MakeAsync(id, resource => holder.Deliver(resource, onMade));
			return holder;
		}
	}
}
