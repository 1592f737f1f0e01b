/*
 * Hashes a string's UTF-8 bytes with MD5 and returns the digest as lowercase hex.
 */
using System.Text;
using System.Security.Cryptography;

namespace Game.Core.Util
{

    /// <summary>
    /// Provides MD5 hash calculation
    /// </summary>
    public static class MD5Hash
    {
        public static string Compute(string input)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] buffer = encoding.GetBytes(input);

            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] result = md5.ComputeHash(buffer);

            string hashed = string.Empty;
            for (int i = 0; i < result.Length; i++)
            {
                // Each byte becomes two hex digits; for example, 10 gives "a", padded to "0a". The
                // 16 digest bytes give 32 characters, so the final pad changes nothing.
                hashed += System.Convert.ToString(result[i], 16).PadLeft(2, '0');
            }
            return hashed.PadLeft(32, '0');
        }
    }

}
