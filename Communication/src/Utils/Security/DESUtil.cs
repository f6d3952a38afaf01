using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Communication.Utils.Security
{
  public  class DESUtil
    {
        /// <summary>
        /// 加密输入的字符
        /// </summary>
        /// <param name="InputString">原始字符</param>
        /// <param name="Key">密钥</param>
        /// <returns>加密后的字符</returns>
        public static byte[] Encrypt(string InputString, byte[] Key)
        {
            byte[] InputByteArray = Encoding.UTF8.GetBytes(InputString);
            return Encrypt(InputByteArray, Key);
        }//End

        /// <summary>
        /// 将传入的数据DES加密
        /// </summary>
        /// <param name="Data">输入的数据</param>
        /// <param name="Key">加密密钥</param>
        /// <returns>加密后的数据</returns>
        public static byte[] Encrypt(byte[] Data, byte[] Key)
        {
            // Only the first 8 bytes of Key are used, and a shorter key is padded with zero bytes.
            // For example, keys 01 02 and 01 02 00 behave the same. A null Key throws here.
            byte[] Iv = Key;
            if (Iv.Length > 8) Iv = Iv.Take(8).ToArray();
            byte[] Rgbkey = new byte[8];
            Array.Copy(Iv, Rgbkey, Iv.Length);
            // DES refuses weak and semi-weak keys (such as all zeros): both ends use their MD5's first 8 bytes instead
            if (DES.IsWeakKey(Rgbkey) || DES.IsSemiWeakKey(Rgbkey)) Rgbkey = MD5.Create().ComputeHash(Rgbkey).Take(8).ToArray();
            byte[] encrypted = null;
            // The same 8 bytes serve as key and IV, so equal plaintext under an equal key gives
            // equal ciphertext. The provider defaults to CBC with PKCS7 padding, so 13 input bytes
            // give 16 output bytes.
            using (DES des = new DESCryptoServiceProvider(){Key = Rgbkey,IV = Rgbkey})
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream encStream = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        encStream.Write(Data, 0, Data.Length);
                        // Close flushes the final padded block into ms, so ToArray must come after
                        // it.
                        encStream.Close();
                        encrypted = ms.ToArray();
                    }
                    ms.Close();
                }//end using
            }//end using
            return encrypted;
        }//End Function
        /// <summary>
        /// DES解密数据
        /// </summary>
        /// <param name="Data">待解密的数据</param>
        /// <param name="Key">加密时的秘钥</param>
        /// <returns>解密出来的数据</returns>
        public static byte[] Decrypt(byte[] Data, byte[] Key)
        {
            // Key handling must match Encrypt byte for byte, or decryption fails.
            byte[] Iv = Key;
            if (Iv.Length > 8) Iv = Iv.Take(8).ToArray();
            byte[] Rgbkey = new byte[8];
            Array.Copy(Iv, Rgbkey, Iv.Length);
            // DES refuses weak and semi-weak keys (such as all zeros): both ends use their MD5's first 8 bytes instead
            if (DES.IsWeakKey(Rgbkey) || DES.IsSemiWeakKey(Rgbkey)) Rgbkey = MD5.Create().ComputeHash(Rgbkey).Take(8).ToArray();
            byte[] decrypted = null;
            // Any failure is caught, and Decrypt then returns null rather than throwing. Failures
            // include a length that is not a multiple of 8, and a wrong key, which usually shows
            // up as bad padding.
            try
            {
                using (DES des = new DESCryptoServiceProvider(){Key = Rgbkey,IV = Rgbkey})
                {
                    using (MemoryStream ms = new MemoryStream(Data))
                    {
                        using (CryptoStream decStream = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Read))
                        {
                            List<byte> outputByteArray = new List<byte>();
                            byte[] tempByteArray = new byte[1024];
                            int Count;
                            while (true)
                            {
                                Count = decStream.Read(tempByteArray, 0, tempByteArray.Length);
                                if (Count <= 0)
                                {
                                    break;
                                }
                                outputByteArray.AddRange(tempByteArray.Take(Count));
                            }//End while
                            decrypted = outputByteArray.ToArray();
                        }//end using
                    }//end using
                }//end using
            }
            catch
            {
            }
            return decrypted;
        }//End
    }//end class DESUtil
}
