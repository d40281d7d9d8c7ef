using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BrilaLin.Helpers
{
    public static class Security
    {
        const string key = "YOUR_PRACTICE_KEY";

        /// <summary>
        /// AES over the UTF-16 text, key and IV derived from the key as the activation code does,
        /// given as URL-safe Base64.
        /// </summary>
        public static string Encrypt(string text)
        {
            using (Aes algorithm = Aes.Create())
            {
                byte[] bytes = Encoding.Unicode.GetBytes(text);
                var crypto = new Rfc2898DeriveBytes(key, new byte[13]);
                algorithm.Key = crypto.GetBytes(32);
                algorithm.IV = crypto.GetBytes(16);
                using (var memoryStream = new MemoryStream())
                {
                    using (var cryptoStream = new CryptoStream(memoryStream, algorithm.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(bytes, 0, bytes.Length);
                    }
                    return Convert.ToBase64String(memoryStream.ToArray()).TrimEnd('=').Replace('+', '-').Replace('/', '_');
                }
            }
        }
    }
}
