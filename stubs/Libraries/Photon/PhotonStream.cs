// Stands in for PUN's PhotonStream: the stream OnPhotonSerializeView writes to or reads from.
public class PhotonStream
{
	public PhotonStream(bool write)
	{
		isWriting = write;
	}

	public bool isWriting { get; private set; }
}
