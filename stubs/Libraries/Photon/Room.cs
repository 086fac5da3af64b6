// Stands in for PUN's Room: the room PhotonNetwork is in.
public class Room
{
	internal Room(string name)
	{
		this.name = name;
	}

	public string name { get; private set; }
}
