/*
 * Validation attribute holding a regex built once at construction, with error severity and
 * optional Usage text.
 */
using System.Text.RegularExpressions;

namespace Game.Validation
{
    public class ExpectRegexMatchAttribute : ExpectationWithSeverityAttribute
    {
        public ExpectRegexMatchAttribute(string pattern) : this(pattern, RegexOptions.None) { }

        public ExpectRegexMatchAttribute(string pattern, RegexOptions options) : base(Severity.Error)
        {
            // An invalid pattern throws here, when the attribute is created.
            Regex = new Regex(pattern, options);
        }

        public Regex Regex { get; private set; }
        public string Usage { get; set; }
    }
}
