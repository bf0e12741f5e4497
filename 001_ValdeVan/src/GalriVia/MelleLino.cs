/*
 * Provides string hashing and symmetric encryption helpers built on the platform cryptography
 * classes. HashHelper turns a string into the lowercase hex of its MD5 digest, and AesCrypt
 * encrypts text to Base64 and back with a key supplied by the caller. None of these methods throw:
 * a failure comes back as the original input (hashing) or as null (encryption).
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GalriVia
{
    public static class HashHelper
    {
        /// <summary>The name a profile credential stores for a password: its MD5 hex.</summary>
        public static string Name(string password) { return ToMd5Hex(password); }

        /// <summary>
        /// Any non-empty input gives 32 lowercase hex characters: the 16 digest bytes, with the
        /// dashes from BitConverter removed. Null or empty input, or an exception, returns the
        /// input unchanged.
        /// </summary>
        public static string ToMd5Hex(string str)
        {
            try
            {
                if (string.IsNullOrEmpty(str) == false)
                {
                    using (var md5 = new MD5CryptoServiceProvider())
                    {
                        byte[] b = Encoding.UTF8.GetBytes(str);
                        return BitConverter.ToString(md5.ComputeHash(b)).Replace("-", "").ToLower();
                    }
                }
            }
            catch
            {
            }

            return str;
        }
    }

    public class AesCrypt
    {
        public static string Encrypt(string str, string key)
        {
            try
            {
                // Decrypt builds its IV in exactly the same way, which is what lets it reverse
                // this output with the same key.
                byte[] iv = new byte[16];
                ICryptoTransform encryptor = null;
                byte[] _bytes;
                using (Aes aes = Aes.Create())
                {
                    // The UTF-8 bytes of the key must be 16, 24 or 32 long for AES. Any other
                    // length throws here and the method returns null.
                    aes.Key = Encoding.UTF8.GetBytes(key);
                    aes.IV = iv;

                    encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        using (CryptoStream cryptoStream = new CryptoStream((Stream)memoryStream, encryptor, CryptoStreamMode.Write))
                        {
                            using (StreamWriter streamWriter = new StreamWriter((Stream)cryptoStream))
                                streamWriter.Write(str);
                            // The array is read only after the StreamWriter is disposed, because
                            // that disposal closes the CryptoStream and writes the final padded
                            // block. MemoryStream.ToArray still works after the stream is closed.
                            _bytes = memoryStream.ToArray();
                        }
                    }
                }

                return Convert.ToBase64String(_bytes);
            }
            catch
            {
            }

            return null;
        }

        public static string Decrypt(string str, string key)
        {
            try
            {
                byte[] iv = new byte[16];
                // Null or non-Base64 input, a key of the wrong length, or a ciphertext whose
                // padding fails to check all throw inside this try and yield null.
                byte[] _bytes = Convert.FromBase64String(str);

                using (Aes aes = Aes.Create())
                {
                    aes.Key = Encoding.UTF8.GetBytes(key);
                    aes.IV = iv;
                    ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

                    using (MemoryStream memoryStream = new MemoryStream(_bytes))
                    {
                        using (CryptoStream cryptoStream = new CryptoStream((Stream)memoryStream, decryptor, CryptoStreamMode.Read))
                        {
                            using (StreamReader streamReader = new StreamReader((Stream)cryptoStream))
                                return streamReader.ReadToEnd();
                        }
                    }
                }
            }
            catch
            {
            }

            return null;
        }

    }
}
