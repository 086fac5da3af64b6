using UnityEngine;

namespace WWR.UI.Components
{
	/// <summary>
	/// Marks a dynamic list's root with the scroll settings its adapter is set up with.
	/// </summary>
	public class DynamicScrollParams : MonoBehaviour
	{
	}
}
