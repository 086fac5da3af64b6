/*
 * Pairs a required level with whether it is currently met.
 */
namespace MVCS.View.Workshop.Widgets
{
    public class WorkshopRequirementData
    {
        public bool IsFullfiled;
        public int Value;
    }
}
