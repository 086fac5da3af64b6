// Stands in for PUN's PhotonTargets: who gets an RPC.
public enum PhotonTargets
{
	All,
	Others,
	MasterClient,
	AllBuffered,
	OthersBuffered,
}
