/*
 * Encrypts and decrypts text with DES, with Base64 as the cipher text and UTF-8 as the plain text,
 * using either a given key string or DefaultKey. Both directions derive the DES key and IV from
 * the MD5 hash of the key string, so the same string must be used for both.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Belnevan.CommonService
{
    /// <summary>对称加密/解密（DES），密文为 Base64 文本。</summary>
    public static class DEncryptHelper
    {
        private const string DefaultKey = "Belnevan.CommonService";

        /// <summary>使用默认密钥加密。</summary>
        public static string Encrypt(string text)
        {
            return Encrypt(text, DefaultKey);
        }

        /// <summary>使用默认密钥解密。</summary>
        public static string Decrypt(string cypher)
        {
            return Decrypt(cypher, DefaultKey);
        }

        /// <summary>使用指定密钥加密。</summary>
        public static string Encrypt(string text, string key)
        {
            using (DES des = CreateDes(key))
            using (ICryptoTransform tf = des.CreateEncryptor())
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                // The output is the input padded to whole 8-byte blocks under the default PKCS7
                // padding, so a 5-byte UTF-8 input gives 8 bytes, which is 12 Base64 characters.
                return Convert.ToBase64String(tf.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>使用指定密钥解密；密文或密钥不对时抛出异常。</summary>
        public static string Decrypt(string cypher, string key)
        {
            using (DES des = CreateDes(key))
            using (ICryptoTransform tf = des.CreateDecryptor())
            {
                // Text that is not Base64 throws here; a wrong key usually fails in
                // TransformFinalBlock when the padding check does not match.
                byte[] data = Convert.FromBase64String(cypher);
                return Encoding.UTF8.GetString(tf.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>密钥与向量取自密钥文本的 MD5 值。</summary>
        private static DES CreateDes(string key)
        {
            byte[] hash;
            using (MD5 md5 = MD5.Create())
            {
                hash = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            DES des = DES.Create();
            // MD5 gives 16 bytes, which split evenly: the first 8 become the 64-bit DES key and
            // the last 8 the 8-byte IV.
            des.Key = hash.Take(8).ToArray();
            des.IV = hash.Skip(8).ToArray();
            return des;
        }
    }
}
