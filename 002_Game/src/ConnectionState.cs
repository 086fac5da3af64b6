/// <summary>
/// Client connection states, plus a separate state for application initialization.
/// </summary>
public enum ConnectionState
{
  Disconnected,
  Connecting,
  Connected,
  Disconnecting,
  InitializingApplication,
}
