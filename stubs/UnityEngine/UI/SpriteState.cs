// Stands in for Unity's SpriteState: the sprites a selectable would show in its states.
using System;

namespace UnityEngine.UI
{
	[Serializable]
	public struct SpriteState
	{
		public Sprite pressedSprite { get; set; }
	}
}
