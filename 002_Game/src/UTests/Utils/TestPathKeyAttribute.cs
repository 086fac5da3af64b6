using UnityEngine;

namespace UTests.Utils
{
	/// <summary>
	/// Marks a field that holds a TestPathDictionary key, and the kind of control the key must name.
	/// </summary>
	public class TestPathKeyAttribute : PropertyAttribute
	{
		public TestPathKeyAttribute(UiControllType controlType)
		{
			ControlType = controlType;
		}

		public UiControllType ControlType { get; private set; }
	}
}
