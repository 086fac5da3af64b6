/*
 * Abstract loadable content that keeps its hash code in its own field and copies it into the
 * inherited MD5 member whenever it is assigned.
 */
using UnityEngine;

namespace ZENRIVAN.ResourceSystem.Common
{
    public abstract class ManageableContent : LoadableContent
    {
        private string _hashCode;

        protected ManageableContent(string downloadUrl, string hashCode)
            : base(downloadUrl, hashCode)
        {
        }

        protected ManageableContent(string downloadUrlWithHashCode) : base(downloadUrlWithHashCode)
        {
        }

        public override string HashCode
        {
            get { return _hashCode; }
            set
            {
                // The getter reads only this field, so it stays null until this setter runs.
                _hashCode = value; 
                MD5 = value;
            }
        }
    }
}
