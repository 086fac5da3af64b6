using Game.Core;

/// <summary>
/// Base of the push notification services: when begun it prepares the platform, fetches the push
/// token and checks the notifications the app was opened with.
/// </summary>
public abstract class AbstractPushService : Service
{
	public override void Begin()
	{
		Init();
		FetchToken();
		CheckNotifications();
	}

	protected abstract void Init();

	/// <summary>
	/// Registers the device for pushes; manual is true when the player asked for it.
	/// </summary>
	public abstract void Register(bool manual);

	protected abstract void FetchToken();

	protected abstract void CheckNotifications();
}
