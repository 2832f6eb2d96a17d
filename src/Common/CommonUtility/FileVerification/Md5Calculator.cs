using System.Security.Cryptography;
using System.Text;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonUtility.FileVerification
{
    /// <summary>
    /// MD5 digest of the files embedded in the display application, as text.
    /// </summary>
    public static class Md5Calculator
    {
        /// <summary>
        /// Computes the MD5 digest of <paramref name="data"/> and returns it as 32 lowercase
        /// hexadecimal characters, most significant byte first (the form printed by md5sum).
        /// </summary>
        /// <remarks>
        /// The application header stores the ASCII bytes of this text in a 32-byte field, so the
        /// result is always exactly 32 characters. An empty array gives
        /// "d41d8cd98f00b204e9800998ecf8427e".
        /// </remarks>
        /// <param name="md5">The MD5 algorithm to use, never null; the caller keeps ownership.</param>
        /// <param name="data">The data to hash, never null.</param>
        /// <returns>The digest as 32 lowercase hexadecimal characters.</returns>
        public static string ComputeMd5Hash(MD5 md5, byte[] data)
        {
            byte[] hash = md5.ComputeHash(data);

            var builder = new StringBuilder(hash.Length * 2);
            foreach (byte value in hash)
            {
                builder.Append(value.ToString("x2", System.Globalization.CultureInfo.InvariantCulture));
            }

            return builder.ToString();
        }
    }
}
