using UnityEngine;

namespace UTests.Utils
{
	/// <summary>
	/// Marks a field that the inspector shows but doesn't let one edit (a test action's state).
	/// </summary>
	public class ReadOnlyAttribute : PropertyAttribute
	{
	}
}
