/*
 * A MonoBehaviour that only holds a serialized content transform.
 */
using Game.Mail;
using UnityEngine;

namespace UI_2._0.Popups
{
	public class InternalTransitionsPopup : MonoBehaviour
	{
		[SerializeField] private Transform _content;
    }
}
