/*
 * Byte parameter codes declared out of numeric order, so their order in the list says nothing
 * about their values.
 */
namespace Game.Network
{
	public enum WWRParamCodes : byte
    {
        RoomName = 100,
        LocationName = 102,
        TeamId = 101,

        TcpAddress = 99,
        UdpAddress = 98,
        WebSocketAddress = 97,

        Address = 230,
        NodeId = 219,
    }
}
