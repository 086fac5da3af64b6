using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;

namespace GeneratedSerializers.Resolvers
{
    /// <summary>
    /// Serves the generated formatters that GeneratedResolverGetFormatterHelper maps; a type it
    /// doesn't map (ints, strings, other lists) goes to MessagePack's contractless standard
    /// resolver. Each type's formatter is looked up once and kept.
    /// </summary>
    public sealed class GeneratedResolver : IFormatterResolver
    {
        public static readonly IFormatterResolver Instance = new GeneratedResolver();

        private GeneratedResolver()
        {
        }

        public IMessagePackFormatter<T> GetFormatter<T>()
        {
            return FormatterCache<T>.Formatter;
        }

        private static class FormatterCache<T>
        {
            public static readonly IMessagePackFormatter<T> Formatter =
                (IMessagePackFormatter<T>)GeneratedResolverGetFormatterHelper.GetFormatter(typeof(T))
                ?? ContractlessStandardResolver.Instance.GetFormatter<T>();
        }
    }
}
