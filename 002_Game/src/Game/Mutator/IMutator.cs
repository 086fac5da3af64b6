/*
 * A modifier that can be checked for permission, applied and removed. The file also declares
 * delegate types for permission checks, value changes and returning a delta.
 */
namespace Game.Mutator
{
    public delegate bool ModificationAllowedDelegate();

    public delegate void ModifyValueDelegate(float value);

    public delegate float ModifyValueReturnDeltaDelegate();

    public interface IMutator
    {
        bool ModificationAllowed();
        void ApplyModification();

        void RemoveModification();
    }
}
