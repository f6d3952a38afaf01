/*
 * Decrypts Base64 text with Triple DES in ECB mode and PKCS7 padding. It takes the key as an ASCII
 * string and returns the plaintext decoded as UTF-8.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Pellato.Data.Commons.CS
{
    /// <summary>
    /// 自动登录文件（UserLogin.Config）的解密，与 Launcher 的 XmlHelper 用同一密钥和算法
    /// </summary>
    public class AutoLoginKeyHelper
    {
        public string desKey = "REPLACE_WITH_24CHAR_KEY_";

        public string DESDecrypt(string stringToDecrypt, string key24String)
        {
            TripleDESCryptoServiceProvider new3DES = new TripleDESCryptoServiceProvider();
            // The key string must give 16 or 24 bytes; any other length makes the Key setter
            // throw.
            new3DES.Key = Encoding.ASCII.GetBytes(key24String);
            new3DES.Mode = CipherMode.ECB;
            new3DES.Padding = PaddingMode.PKCS7;
            ICryptoTransform desDecrypt = new3DES.CreateDecryptor();
            // Text that is not valid Base64 throws FormatException. A wrong key usually fails on
            // padding in TransformFinalBlock.
            byte[] buffer = Convert.FromBase64String(stringToDecrypt);
            return Encoding.UTF8.GetString(desDecrypt.TransformFinalBlock(buffer, 0, buffer.Length));
        }
    }
}
