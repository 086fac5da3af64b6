/*
 * Base for targets that receive each entry as its LogInfo.ToString line; subclasses always get a
 * StringFormatter.
 */
using ZENRIVAN.Logs.Infrastructure;

namespace ZENRIVAN.Logs.DefaultImplementations
{
    public abstract class StringTarget : LogTarget<string>
    {
        protected StringTarget() : this(new StringFormatter()) {}

        StringTarget(ITargetFormatter<string> formatter) : base(formatter)
        {
        }
    }
}
