/*
 * Abstract base adding a settable Severity to expectation attributes; the parameterless
 * constructor sets it to Severity.Error.
 */
namespace Game.Validation
{
    public abstract class ExpectationWithSeverityAttribute : ExpectationAttribute
    {
        protected ExpectationWithSeverityAttribute(Severity severity)
        {
            this.Severity = severity;
        }

        protected ExpectationWithSeverityAttribute() : this(Severity.Error) { }

        public Severity Severity { get; set; }
    }
}
