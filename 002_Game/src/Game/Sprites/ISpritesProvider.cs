/*
 * Declares a named sprite source that records which game objects request sprites, reports its
 * target scope and can unload sprites.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Sprites
{
	public interface ISpritesProvider
	{
		Sprite Get(string key, GameObject referrer);

		Dictionary<string, HashSet<GameObject>> GetReferrers();
		
		string Name { get; }

		SpritesServiceManifest.Scope GetTargetScope ();

		void UnloadUnused();

		void ForceUnload();

		bool IsLoaded();
	}
}
