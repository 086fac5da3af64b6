/*
 * Ways to handle resist calculation: all together, separately, or not at all.
 */
namespace Game.Mutator
{
    public enum ResistLogic
    {
        CalculateAll,
        CalculateSeparate,
        NotCalculate
    }
}
