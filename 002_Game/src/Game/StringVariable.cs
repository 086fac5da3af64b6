using UnityEngine;

namespace Game
{
	/// <summary>
	/// Asset that holds a string shared between the views that reference it.
	/// </summary>
	[CreateAssetMenu(menuName = "Variables/String", fileName = "String")]
	public class StringVariable : PersistentVariable<string>
	{
	}
}
