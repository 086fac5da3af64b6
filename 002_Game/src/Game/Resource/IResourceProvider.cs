using System;

namespace Game.Resource
{
	/// <summary>
	/// Finds resources of one type by id and makes new ones; an unknown id gives -1 or null.
	/// </summary>
	public interface IResourceProvider<TResource> where TResource : class, IResource
	{
		int GetIndex(string id);

		UnityEngine.Object GetPrefabObject(string id);

		TResource Make(string id);

		void MakeAsync(string id, Action<TResource> finishDelegate);
	}
}
