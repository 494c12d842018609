/*
 * Decrypts a Base64 RSA ciphertext with an XML private key and decodes the result with the named
 * encoding.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace rsaHelper
{
    /// <summary>
    /// RSA 解密
    /// </summary>
    public class RSACrypt
    {
        /// <summary>
        /// Base64 的 RSA 密文用 .NET XML 格式的私钥解密为文本；失败时返回空串
        /// </summary>
        public static string decryptData(string data, string privateKeyXml, string encodingName)
        {
            try
            {
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                {
                    rsa.FromXmlString(privateKeyXml);
                    // false selects PKCS#1 v1.5 padding instead of OAEP. An invalid key, bad
                    // Base64, a key without its private part or an unknown encoding name all
                    // return "".
                    byte[] plain = rsa.Decrypt(Convert.FromBase64String(data), false);
                    return Encoding.GetEncoding(encodingName).GetString(plain);
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
