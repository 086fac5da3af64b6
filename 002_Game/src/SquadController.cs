/*
 * Holds the squad manager for the selected backend. Hangar-based wraps
 * PlayerContext.SquadManagerV2 in an adapter and destroys any SquadSetupController found in the
 * scene; server-based creates a new GameObject carrying a SquadSetupController. Selecting the
 * current type again does nothing. End drops the manager and resets the type to Undefined.
 */
using Game.Core;

public class SquadController : Controller
{
    public enum SquadControllerType
    {
        Undefined,
        ServerBased,
        HangarBased,
    }

    public int InvitationTimeout = 60;

    public ISquadManager SquadManager { get; private set; }
    public SquadControllerType CurrentType { get; private set; }

	public void SetType(SquadControllerType type)
	{
		if (CurrentType == type)
		{
			return;
		}

		CurrentType = type;

		switch (type)
		{
			case SquadControllerType.HangarBased:
				SquadManager = new SquadManagerAdapter(PlayerContext.SquadManagerV2);
				
				var squadSetup = UnityEngine.Object.FindObjectOfType<SquadSetupController>();
				
				if (squadSetup != null)
				{
					UnityEngine.Object.Destroy(squadSetup);
				}
				break;
			
			case SquadControllerType.ServerBased:
				var squadGo = new UnityEngine.GameObject("SquadSetupController");
				SquadManager = squadGo.AddComponent<SquadSetupController>();
				break;
		}
	}

	public override void Begin()
	{
	}

	public override void End()
	{
		SquadManager = null;
		CurrentType = SquadControllerType.Undefined;
	}
}
