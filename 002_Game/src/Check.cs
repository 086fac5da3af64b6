/*
 * Returns the argument unchanged, or the non-null emergency fallback when the argument is null.
 */
using JetBrains.Annotations;

public static class Check
{
    [ContractAnnotation("argument:null => argument:notnull; emergency:null => null")]
    public static T ResetIfNull<T>([CanBeNull] T argument, [InvokerParameterName] string argumentName,
        [NotNull] T emergency)
    {
        if (argument == null)
            argument = emergency;

        return argument;
    }
}
