/*
 * Content identified by a caller-chosen key rather than one derived from its URL; the download URL
 * and hash code go to the base, which still uses only those two values (plus the runtime type) for
 * equality.
 */
using JetBrains.Annotations;

namespace ZENRIVAN.ResourceSystem.Common
{
    public class CustomLoadableContent : LoadableContent
    {
        public CustomLoadableContent([NotNull] string contentKey, [NotNull] string downloadUrl, [CanBeNull] string hashCode)
            : base(downloadUrl, hashCode)
        {
            ContentKey = contentKey;
        }

        /// <summary>
        /// The hash code is taken from the URL's hashCode query parameter by the base, and the URL
        /// is kept whole.
        /// </summary>
        public CustomLoadableContent([NotNull] string contentKey, [NotNull] string downloadUrlWithHashCode)
            : base(downloadUrlWithHashCode)
        {
            ContentKey = contentKey;
        }

        protected string ContentKey { get; set; }

        #region Overrides of LoadableContent

        public override string GetKey()
        {
            return ContentKey;
        }

        #endregion
    }
}
