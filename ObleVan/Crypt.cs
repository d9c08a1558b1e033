using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ObleVan
{
    /// <summary>
    /// Encrypts the data file and the remote events with AES.
    /// </summary>
    public static class Crypt
    {
        static readonly byte[] key = Encoding.ASCII.GetBytes("ObleVan.AppData.Key.32.bytes.AES");
        static readonly byte[] iv = Encoding.ASCII.GetBytes("ObleVan.IV.16.by");

        public static byte[] Encrypt(string data)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(key, iv))
            {
                byte[] plain = Encoding.UTF8.GetBytes(data);
                return encryptor.TransformFinalBlock(plain, 0, plain.Length);
            }
        }

        /// <summary>
        /// Returns null when the bytes don't decrypt.
        /// </summary>
        public static string Decrypt(byte[] data)
        {
            try
            {
                using (Aes aes = Aes.Create())
                using (ICryptoTransform decryptor = aes.CreateDecryptor(key, iv))
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
                }
            }
            catch (Exception e) when (e is CryptographicException || e is ArgumentException)
            {
                return null;
            }
        }
    }
}
