// Stands in for Unity's BaseMeshEffect, Shadow and Outline: effects on a graphic's mesh; nothing is drawn, so they only keep being enabled or not.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class BaseMeshEffect : UIBehaviour
	{
	}

	public class Shadow : BaseMeshEffect
	{
	}

	public class Outline : Shadow
	{
	}
}
