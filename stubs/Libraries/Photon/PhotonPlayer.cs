// Stands in for PUN's PhotonPlayer: a player in the room with its custom properties; here only the local one.
using System.Collections;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using UnityEngine;

public class PhotonPlayer
{
	internal PhotonPlayer(bool isLocal, int actorID, string name)
	{
		this.isLocal = isLocal;
		ID = actorID;
		this.name = name;
		customProperties = new Hashtable();
	}

	/// <summary>
	/// The actor number in the room; -1 while in none.
	/// </summary>
	public int ID { get; internal set; }

	public string name { get; set; }

	public bool isLocal { get; private set; }

	public bool isMasterClient
	{
		get { return PhotonNetwork.masterClient == this; }
	}

	public Hashtable customProperties { get; private set; }

	/// <summary>
	/// Merges the given properties in: a null value removes its key, ActorProperties.PlayerName sets
	/// the name. In a room, OnPhotonPlayerPropertiesChanged(player, properties) follows.
	/// </summary>
	public void SetCustomProperties(Hashtable propertiesToSet)
	{
		if (propertiesToSet == null)
			return;
		foreach (DictionaryEntry entry in propertiesToSet)
		{
			if (entry.Key is byte && (byte)entry.Key == ActorProperties.PlayerName)
				name = entry.Value as string;
			else if (entry.Value == null)
				customProperties.Remove(entry.Key);
			else
				customProperties[entry.Key] = entry.Value;
		}
		if (PhotonNetwork.room != null)
			EngineLoop.Broadcast("OnPhotonPlayerPropertiesChanged", (object)new object[] { this, propertiesToSet });
	}

	public override string ToString()
	{
		return string.Format("#{0:00} '{1}'", ID, name);
	}
}
