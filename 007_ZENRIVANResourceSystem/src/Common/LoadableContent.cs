/*
 * Base for downloadable content, described by a URL, an optional hash code and an MD5; subclasses
 * supply the key through GetKey. Equality and hashing use only the URL, the hash code and the
 * runtime type. ResourceLoader keys its pending-request dictionaries on this, so equal content
 * shares one load or download.
 */
using System;
using JetBrains.Annotations;
using ZENRIVAN.Common.Extensions;

namespace ZENRIVAN.ResourceSystem.Common
{
    public abstract class LoadableContent
    {
        public const string HashCodeParam = "hashCode";

        protected LoadableContent([NotNull] string downloadUrl, [CanBeNull] string hashCode)
        {
            DownloadUrl = downloadUrl;
            HashCode = hashCode;
        }

        /// <summary>
        /// new Uri throws on a relative or malformed string; the hash code comes from the hashCode
        /// query parameter, and the URL is stored with that parameter still in it.
        /// </summary>
        protected LoadableContent([NotNull] string downloadUrlWithHashCode)
        {
            var uri = new Uri(downloadUrlWithHashCode);
            HashCode = uri.GetUrlParam(HashCodeParam);
            DownloadUrl = downloadUrlWithHashCode;
        }

        public abstract string GetKey();

        [CanBeNull]
        public string DownloadUrl { get; set; }

        public virtual string HashCode { get; set; }

        public virtual string MD5 { get; set; }

        /// <summary>
        /// MD5 and GetKey play no part, so two objects with different keys but the same URL and
        /// hash code are equal.
        /// </summary>
        protected bool Equals(LoadableContent other)
        {
            return string.Equals(DownloadUrl, other.DownloadUrl) && string.Equals(HashCode, other.HashCode);
        }

        #region Overrides of Object

        public override bool Equals(object obj)
        {
            if(ReferenceEquals(null, obj))
            {
                return false;
            }

            if(ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact type match is required, so two different subclasses with the same URL and
            // hash code are never equal.
            if(obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((LoadableContent) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // A null part counts as 0, so content with neither URL nor hash code hashes to 0;
                // unchecked lets the multiply by 397 wrap instead of throwing.
                return ((DownloadUrl != null ? DownloadUrl.GetHashCode() : 0) * 397) ^ (HashCode != null ? HashCode.GetHashCode() : 0);
            }
        }

        #endregion
    }
}
