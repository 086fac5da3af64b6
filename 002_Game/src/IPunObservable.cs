/*
 * Single callback through which an object's state passes a PhotonStream, together with message
 * info.
 */
using Photon;

public interface IPunObservable
{
  void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}
