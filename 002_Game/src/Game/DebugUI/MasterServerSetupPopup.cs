/*
 * Debug popup that holds address and port input fields assigned in the inspector; it has no
 * behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.DebugUI
{
	public class MasterServerSetupPopup : MonoBehaviour
	{
		[SerializeField]
    private InputField _addressField;
		[SerializeField]
    private InputField _portField;
	}
}
