/*
 * Lists two serialization formats to choose between: Xml and MsgPack.
 */
namespace RestClient
{
    public enum SerializationFormat
    {
        Xml,
        MsgPack
    }
}
