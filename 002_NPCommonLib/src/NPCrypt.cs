using System;
using System.Security.Cryptography;
using System.Text;

namespace NPCommonLib
{
    /// <summary>
    /// AES-256-CBC with Base64 text: the key's SHA-256 is the AES key and the first 16 bytes of the
    /// seed's SHA-256 are the IV, so keys and seeds of any length serve. A wrong key throws.
    /// </summary>
    public static class NPCrypt
    {
        private static readonly Encoding utf8 = new UTF8Encoding(false, true);

        public static String Encrypt(String text, Byte[] key, Byte[] seed)
        {
            using (Aes aes = Create(key, seed))
            {
                Byte[] plain = utf8.GetBytes(text);
                return Convert.ToBase64String(aes.EncryptCbc(plain, aes.IV));
            }
        }

        public static String Decrypt(String text, Byte[] key, Byte[] seed)
        {
            using (Aes aes = Create(key, seed))
            {
                Byte[] cipher = Convert.FromBase64String(text);
                return utf8.GetString(aes.DecryptCbc(cipher, aes.IV));
            }
        }

        private static Aes Create(Byte[] key, Byte[] seed)
        {
            Aes aes = Aes.Create();
            aes.Key = SHA256.HashData(key);
            aes.IV = SHA256.HashData(seed).AsSpan(0, 16).ToArray();
            return aes;
        }
    }
}
