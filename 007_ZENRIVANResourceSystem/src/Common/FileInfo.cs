/*
 * Cache entry data: a relative cache path, a hash code, and an MD5 that can be filled in later.
 */
using System;

namespace ZENRIVAN.ResourceSystem.Common
{
    public class FileInfo
    {
        public FileInfo(string path, string hashCode, string md5)
        {
            Path = path;
            HashCode = hashCode;
            MD5 = md5;
        }

        public string Path { get; private set; }
        public String HashCode { get; private set; }

        /// <summary>
        /// Publicly settable: ResourceLoader calculates and stores it after a download when it is
        /// null or empty.
        /// </summary>
        public string MD5 { get; set; }
    }
}
