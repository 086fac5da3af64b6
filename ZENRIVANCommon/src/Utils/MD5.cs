// Stands in for the maker's ZENRIVAN.Common library (absent): written from the caller in 007.
using System.IO;
using System.Text;

namespace ZENRIVAN.Common.Utils
{
    public static class MD5
    {
        /// <summary>
        /// Lower-case hex MD5 digest of the file's bytes.
        /// </summary>
        public static string CalculateFileMD5(string path)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            using (var stream = File.OpenRead(path))
            {
                var hash = md5.ComputeHash(stream);
                var builder = new StringBuilder(hash.Length * 2);
                foreach (var b in hash)
                    builder.Append(b.ToString("x2"));
                return builder.ToString();
            }
        }
    }
}
