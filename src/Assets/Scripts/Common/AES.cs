using System;
using System.Security.Cryptography;
using System.Text;

namespace Assets.Scripts.Common
{
    /// <summary>
    /// AES with a key made from the SHA-256 of the key string. The random IV is stored in front of
    /// the cipher text, and the whole is base64 text.
    /// </summary>
    public static class AES
    {
        private const int IvLength = 16;

        public static string Encrypt(string text, string key)
        {
            using (Aes aes = CreateAes(key))
            {
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(text);
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                byte[] result = new byte[IvLength + cipher.Length];
                aes.IV.CopyTo(result, 0);
                cipher.CopyTo(result, IvLength);
                return Convert.ToBase64String(result);
            }
        }

        public static string Decrypt(string text, string key)
        {
            byte[] data = Convert.FromBase64String(text);
            byte[] iv = new byte[IvLength];
            Array.Copy(data, iv, IvLength);
            using (Aes aes = CreateAes(key))
            {
                byte[] plain = aes.CreateDecryptor(aes.Key, iv).TransformFinalBlock(data, IvLength, data.Length - IvLength);
                return Encoding.UTF8.GetString(plain);
            }
        }

        private static Aes CreateAes(string key)
        {
            Aes aes = Aes.Create();
            using (SHA256 sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            return aes;
        }
    }
}
