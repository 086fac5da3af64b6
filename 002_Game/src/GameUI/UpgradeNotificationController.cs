using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// The UI root's child that shows upgrade notifications; CoreGameUI finds it among the root's children.
	/// </summary>
	public class UpgradeNotificationController : MonoBehaviour
	{
	}
}
