/*
 * Keeps inspector-assigned references to a root object, a 3D garage slot and its camera; Start
 * does nothing.
 */
using UnityEngine;

namespace GameUI
{
	public class WorkshopSceneController : MonoBehaviour
	{
		public GameObject root;

		public Garage3DSlot mechSlot3D;

		public GarageCamera mechSlotCamera;

		private void Start()
		{
		}
	}
}
