using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Obveza.Utility.DotNet
{
    /// <summary>
    /// Encrypts passwords for setup and configuration files: AES with a key derived from the
    /// given key text, a random IV in front of the cipher, as Base64. Keys built into the
    /// program only obscure a value; they don't keep it secret.
    /// </summary>
    public static class PasswordCrypter
    {
        /// <summary>
        /// The built-in keys, chosen by index (0..10) where no key is given.
        /// </summary>
        public static readonly string[] KEYS =
        {
            "VisualEnergy4.Key00", "VisualEnergy4.Key01", "VisualEnergy4.Key02", "VisualEnergy4.Key03",
            "VisualEnergy4.Key04", "VisualEnergy4.Key05", "VisualEnergy4.Key06", "VisualEnergy4.Key07",
            "VisualEnergy4.Key08", "VisualEnergy4.Key09", "VisualEnergy4.Key10",
        };

        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("Obveza.Utility.DotNet");

        public static string Encrypt(string key, string value)
        {
            using (Aes aes = CreateAes(key))
            using (MemoryStream ms = new MemoryStream())
            {
                ms.Write(aes.IV, 0, aes.IV.Length);
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] plain = Encoding.UTF8.GetBytes(value);
                    cs.Write(plain, 0, plain.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// The inverse of Encrypt; the value comes first. Throws on text that is not Base64 and,
        /// as a rule, on a wrong key.
        /// </summary>
        public static string Decrypt(string value, string key)
        {
            byte[] data = Convert.FromBase64String(value);
            using (Aes aes = CreateAes(key))
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        private static Aes CreateAes(string key)
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(key, Salt, 1000))
            {
                aes.Key = derive.GetBytes(32);
            }
            return aes;
        }
    }
}
