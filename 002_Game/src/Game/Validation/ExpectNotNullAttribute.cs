/*
 * Marker validation attribute with no data, error severity by default.
 */
namespace Game.Validation
{
    public class ExpectNotNullAttribute : ExpectationWithSeverityAttribute
    {
    }
}
