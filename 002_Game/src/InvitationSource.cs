/// <summary>
/// Enums for invitation source, permission status and squad player state.
/// </summary>
public enum InvitationSource {
    Friend,
    Clan,
    History,
    None
}

public enum PermissionStatus {
    Unknown,
    True,
    False
}

public enum SquadPlayerState {
    Leader,
    Invited,
    Accepted
}
