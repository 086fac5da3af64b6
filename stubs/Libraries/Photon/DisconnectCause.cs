// Stands in for PUN's DisconnectCause: why a connection failed (OnConnectionFail).
public enum DisconnectCause
{
	TimeoutDisconnect = 1040,
}
