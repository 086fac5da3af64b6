/*
 * Attribute for fields that holds a settable string Value, which starts as null; it is not
 * inherited and can be applied once per field.
 */
namespace System.Runtime.Serialization
{
    [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public sealed class EnumMemberAttribute : Attribute
    {
        private string value;

        public EnumMemberAttribute() { }

        public string Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
    }
}
