/*
 * Encrypts and decrypts UTF-8 text with AES in CBC mode and PKCS7 padding, using one fixed IV for
 * every call and a key derived from a string.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace General.Utility
{
    /// <summary>
    /// AES 加解密，密文为 Base64 文本
    /// </summary>
    public class EncryptHelper
    {
        private const string DefaultKey = "EleInvoicePrint#AesKey@20130430!";
        private static readonly byte[] Iv = Encoding.UTF8.GetBytes("EleInvo@AesIv#16");

        private static SymmetricAlgorithm CreateAes(string key)
        {
            RijndaelManaged aes = new RijndaelManaged();
            // A null key uses DefaultKey. The string is padded with '0' or cut to 32 characters,
            // so "abc" becomes "abc" followed by 29 zeros. This gives a 256-bit key only when
            // every character is one UTF-8 byte; otherwise the byte length is not a valid AES key
            // size.
            aes.Key = Encoding.UTF8.GetBytes((key ?? DefaultKey).PadRight(32, '0').Substring(0, 32));
            // Decryption only works with the same IV, so both directions use the shared static Iv.
            aes.IV = Iv;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            return aes;
        }

        public string AESEncrypt(string text, string key)
        {
            using (SymmetricAlgorithm aes = CreateAes(key))
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// 解密，密文无效时返回空串
        /// </summary>
        public string AESDecrypt(string text, string key)
        {
            try
            {
                using (SymmetricAlgorithm aes = CreateAes(key))
                {
                    byte[] data = Convert.FromBase64String(text);
                    return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
                }
            }
            catch (Exception)
            {
                // A wrong key, invalid Base64 or bad padding all return "", which looks the same
                // as decrypting an encrypted empty string.
                return string.Empty;
            }
        }
    }
}
