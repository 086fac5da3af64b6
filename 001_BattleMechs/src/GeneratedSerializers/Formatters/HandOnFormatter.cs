using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;

namespace GeneratedSerializers.Formatters
{
    /// <summary>
    /// Takes the place of a generated formatter that is missing: hands T on to MessagePack's
    /// contractless standard resolver, which writes the same map keyed by member name. Member
    /// values still go through the resolver the caller passes in.
    /// </summary>
    public abstract class HandOnFormatter<T> : IMessagePackFormatter<T>
    {
        public int Serialize(ref byte[] bytes, int offset, T value, IFormatterResolver formatterResolver)
        {
            return ContractlessStandardResolver.Instance.GetFormatterWithVerify<T>().Serialize(ref bytes, offset, value, formatterResolver);
        }

        public T Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            return ContractlessStandardResolver.Instance.GetFormatterWithVerify<T>().Deserialize(bytes, offset, formatterResolver, out readSize);
        }
    }
}
