/*
 * Hashes a string's ASCII bytes with MD5 and returns the digest as 32 lowercase hexadecimal
 * characters.
 */
using System.Security.Cryptography;
using System.Text;
using System.Linq;


namespace Autodesk.DataExchange.Utilities
{
    internal class HashUtilities
    {
        internal string GetHash(string input)
        {
            using MD5 md5 = MD5.Create();
            return string.Concat(md5.ComputeHash(Encoding.ASCII.GetBytes(input)).Select(x => x.ToString("x2")));
        }
    }
}
