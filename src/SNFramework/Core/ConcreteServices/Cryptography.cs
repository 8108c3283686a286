using System;
using System.Security.Cryptography;
using System.Text;

namespace SNFramework.Net.SNFramework.Core.ConcreteServices
{
    public static class Cryptography
    {
        /// <summary>
        /// MD5 of the UTF-8 text, as lower-case hex.
        /// </summary>
        public static string MD5(string text)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "").ToLower();
            }
        }

        /// <summary>
        /// AES with a key made from the given key; the result is Base64 with '-' and '_' for
        /// '+' and '/', so it can stand in a URL path.
        /// </summary>
        public static string Encrypt(string text, string key)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            using (var aes = CreateAes(key))
            using (var encryptor = aes.CreateEncryptor())
            {
                return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length)).Replace('+', '-').Replace('/', '_');
            }
        }

        public static string Decrypt(string text, string key)
        {
            byte[] data = Convert.FromBase64String(text.Replace('-', '+').Replace('_', '/'));
            using (var aes = CreateAes(key))
            using (var decryptor = aes.CreateDecryptor())
            {
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        private static Aes CreateAes(string key)
        {
            var aes = Aes.Create();
            using (var sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            aes.IV = new byte[16];
            return aes;
        }
    }
}
