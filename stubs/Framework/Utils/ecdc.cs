// Stand-in for the framework the program was written against: encryption of stored passwords.
using System;
using System.Security.Cryptography;
using System.Text;

namespace DVDVideoSoft.Utils
{
    public static class ecdc
    {
        /// <summary>
        /// Encrypts (AES, key = SHA-256 of the key text, random IV in front) to base64 text, or
        /// decrypts such text. Text that can't be decrypted with the key gives "".
        /// </summary>
        public static string make(string text, string key, bool encrypt)
        {
            using (Aes aes = Aes.Create())
            using (SHA256 sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
                if (encrypt)
                {
                    byte[] plain = Encoding.UTF8.GetBytes(text);
                    byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                    byte[] all = new byte[aes.IV.Length + cipher.Length];
                    aes.IV.CopyTo(all, 0);
                    cipher.CopyTo(all, aes.IV.Length);
                    return Convert.ToBase64String(all);
                }
                try
                {
                    byte[] all = Convert.FromBase64String(text);
                    byte[] iv = new byte[16];
                    Array.Copy(all, iv, iv.Length);
                    aes.IV = iv;
                    return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(all, iv.Length, all.Length - iv.Length));
                }
                catch (Exception e) when (e is FormatException || e is ArgumentException || e is CryptographicException)
                {
                    return "";
                }
            }
        }
    }
}
