using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Game.Core
{
	/// <summary>
	/// Short stable keys for rendered previews and cache file names.
	/// </summary>
	public static class MechHashUtils
	{
		/// <summary>
		/// The MD5 of the text, as lower-case hex.
		/// </summary>
		public static string GetHash(string text)
		{
			using (MD5 md5 = MD5.Create())
			{
				byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
				return string.Concat(hash.Select(b => b.ToString("x2")));
			}
		}
	}
}
