// Stand-in for the missing report engine: hashes that identify texts, such as a report's path.
using System.Security.Cryptography;
using System.Text;

namespace FastReport.Utils
{
    public static class Crypter
    {
        /// <summary>The MD5 hash of a text's UTF-8 bytes, as 32 hex digits.</summary>
        public static string ComputeHash(string input)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(input ?? "")))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
