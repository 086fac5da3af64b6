// Stands in for PUN's PhotonHandler: services PhotonNetwork's peer once a frame.
using UnityEngine;

internal class PhotonHandler : MonoBehaviour
{
	private void Update()
	{
		PhotonNetwork.networkingPeer.Service();
	}
}
