using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

namespace Common
{
    /// <summary>DES encryption of short texts (e.g. the upload sign of Zone/myModifyPic), in base64.</summary>
    public static class encrypttools
    {
        /// <summary>
        /// Read once per app domain, when the class is first used; a null setting makes Encrypt
        /// throw when it is passed in.
        /// </summary>
        public static readonly string myKey = ConfigurationManager.AppSettings["encryptkey"];

        /// <summary>DES-CBC of the text's UTF-8 bytes, with the key's first 8 bytes as key and IV.</summary>
        public static string Encrypt(string text, string key)
        {
            // Only the first 8 characters count. A shorter key throws. Non-ASCII characters give
            // more than 8 UTF-8 bytes, which DES rejects as a key size.
            byte[] k = Encoding.UTF8.GetBytes(key.Substring(0, 8));
            using (DES des = DES.Create())
            using (ICryptoTransform enc = des.CreateEncryptor(k, k))
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(enc.TransformFinalBlock(plain, 0, plain.Length));
            }
        }
    }
}
