/*
 * Encrypts and decrypts text with AES, keyed by the SHA-256 of a key string, and produces Base64
 * output whose first block-size bytes are the IV. Encrypt and Decrypt both go through CreateAes,
 * so both sides derive the same 32-byte key. Decrypt reads the IV back from the start of the
 * decoded data and decrypts the rest.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace VMCommon
{
    /// <summary>
    /// AES text cipher: the key is the SHA-256 of the key string, and a random IV leads the Base64 text.
    /// </summary>
    public static class VMStringCipher
    {
        public static string Encrypt(string text, string key)
        {
            using (Aes aes = CreateAes(key))
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                // Layout is the IV (16 bytes, AES's 128-bit block) followed by the ciphertext. For
                // example, a 5-byte text pads to one 16-byte block, giving 32 bytes and 44 Base64
                // chars.
                byte[] result = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(result, 0);
                cipher.CopyTo(result, aes.IV.Length);
                return Convert.ToBase64String(result);
            }
        }

        public static string Decrypt(string text, string key)
        {
            byte[] data = Convert.FromBase64String(text);
            using (Aes aes = CreateAes(key))
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length));
                }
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
