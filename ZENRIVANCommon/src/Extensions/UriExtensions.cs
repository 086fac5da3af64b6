// Stands in for the maker's ZENRIVAN.Common library (absent): written from the callers in 007.
using System;

namespace ZENRIVAN.Common.Extensions
{
    public static class UriExtensions
    {
        /// <summary>
        /// Unescaped value of the first query parameter with this name, or null when it is absent.
        /// </summary>
        public static string GetUrlParam(this Uri uri, string name)
        {
            var query = uri.Query.TrimStart('?');
            foreach (var pair in query.Split('&'))
            {
                var separator = pair.IndexOf('=');
                var key = separator < 0 ? pair : pair.Substring(0, separator);
                if (Uri.UnescapeDataString(key) == name)
                    return separator < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(separator + 1).Replace('+', ' '));
            }

            return null;
        }
    }
}
