// Stands in for ProBuilder's pb_Object, a mesh kept as editable geometry: no mesh is built or drawn here.
using UnityEngine;

public class pb_Object : MonoBehaviour
{
	/// <summary>
	/// Rebuilds the mesh from the object's geometry when it was lost (a prefab loaded, a scene
	/// opened); true when the mesh is sound. The stand-in keeps no mesh, so none is ever lost.
	/// </summary>
	public bool Verify()
	{
		return true;
	}
}
