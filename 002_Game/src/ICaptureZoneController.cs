using Game.Actor;
using Game.Team;

public interface ICaptureZoneController
{
    ZoneState State { get; }

    /// <summary>
    /// The zone's pool, as the debug overlay shows it.
    /// </summary>
    float PoolState { get; }

    int Id { get; }

    string Name { get; }

    float CaptureValue { get; }

    bool IsCaptured { get; }

    CaptureZone captureZone { get; }

    bool IsActorInZone(IActor actor);

    bool RemoveActor(ITeamMember teamActor, Team team);

    void Destroy();

    int GetTeamOwnerId();

    void Update(float dt);

    /// <summary>
    /// Takes capture value and captured flag in one call, so both are set together.
    /// </summary>
    void SetState(float captureVal, bool captured);
}
