using System.Security.Cryptography;
using System.Text;

namespace Commons.Utils
{
	/// <summary>
	/// Hashes for checking signed data.
	/// </summary>
	public static class CryptoHelper
	{
		/// <summary>
		/// MD5 of the UTF-8 bytes, as 32 lower-case hex digits.
		/// </summary>
		public static string ComputeMd5(string text)
		{
			using (MD5 md5 = MD5.Create())
			{
				byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
				StringBuilder builder = new StringBuilder(hash.Length * 2);
				foreach (byte b in hash)
				{
					builder.Append(b.ToString("x2"));
				}
				return builder.ToString();
			}
		}
	}
}
