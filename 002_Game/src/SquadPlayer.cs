/*
 * Holds one squad participant's id, name, state and optional Photon profile. It is built either
 * from plain values, where the state defaults to Invited, or from a SquadSlot, whose runtime type
 * and leader flag choose the state.
 */
using BattleMechs.Client.Api.V1.Squads2;

public class SquadPlayer
{
    #region Public Variables

    public string Id;

    public string Name;

    public InvitationSource Source;

    public SquadPlayerState State;

    public PhotonPlayer PhotonPlayerProfile;

    #endregion

    #region Public Methods

    public SquadPlayer(string id, string name)
    {
        init(id, name, SquadPlayerState.Invited);
    }

    public SquadPlayer(string id, string name, SquadPlayerState state)
    {
        init(id, name, state);
    }

    public SquadPlayer(string id, string name, SquadPlayerState state, PhotonPlayer photonPlayer)
    {
        init(id, name, state, photonPlayer);
    }

    public SquadPlayer(SquadSlot squadSlot)
    {
        Id = squadSlot.PlayerProfile.Player.Id;
        Name = squadSlot.PlayerProfile.Player.Name;

        // The pending-invite check comes first, so an invite marked as leader still reads Invited.
        // A slot of any other type leaves State at its enum default.
        if (squadSlot.GetType() == typeof(Squad.PendingInvite))
        {
            State = SquadPlayerState.Invited;
        }
        else if (squadSlot.IsLeader)
        {
            State = SquadPlayerState.Leader;
        }
        else if (squadSlot.GetType() == typeof(Squad.OfflineMember) || squadSlot.GetType() == typeof(Squad.OnlineMember))
        {
            State = SquadPlayerState.Accepted;
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// The first two constructors pass no Photon player, so PhotonPlayerProfile stays null.
    /// </summary>
    private void init(string id, string name, SquadPlayerState state, PhotonPlayer photonPlayer = null)
    {
        Id = id;
        Name = name;
        State = state;
        PhotonPlayerProfile = photonPlayer;
    }

    #endregion
}
