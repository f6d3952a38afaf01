/*
 * Converts objects to and from XML files or strings with XmlSerializer, and encrypts strings with
 * Triple DES, giving Base64 output. File and string readers both use CreateReaderSettings.
 * MainWindow chains these helpers: it decrypts the saved user config with DESDecrypt and desKey,
 * then parses the resulting text with StringToObject.
 */
using System;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Windows;
using System.Xml;

namespace Launcher.Helper
{
    /// <summary>
    /// Xml序列化及反序列化助手类
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// Deserializes the file at xmlPath into T. Any failure (missing file, bad XML, wrong root
        /// type) shows a message box and returns null instead of throwing, so callers must check
        /// for null.
        /// </summary>
        public static T LoadXmlFile<T>(string xmlPath) where T : class
        {
            XmlSerializer xSer = new XmlSerializer(typeof(T));
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(xmlPath);
                return xSer.Deserialize(XmlReader.Create(sr, CreateReaderSettings())) as T;

            }
            catch
            {
                MessageBox.Show("反序列化出错");
                return null;
            }
            finally
            {
                if (null != sr)
                {
                    sr.Close();
                }
            }
        }

        /// <summary>
        /// Writes t as XML to xmlPath, replacing any existing file. A failure surfaces as a generic
        /// Exception that replaces the original error.
        /// </summary>
        public static void SaveXmlFile<T>(string xmlPath, T t) where T : class
        {
            XmlSerializer xSer = new XmlSerializer(typeof(T));
            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(xmlPath);
                xSer.Serialize(sw, t);
            }
            catch
            {
                throw new Exception("序列化出错");
            }
            finally
            {
                if (null != sw)
                {
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// xml字符串转化成对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="strXml"></param>
        /// <returns></returns>
        public static T StringToObject<T>(string strXml) where T : class
        {
            // Unlike LoadXmlFile, a parse failure here throws a generic Exception. GetProxyInfo's
            // catch turns that exception into a null result.
            XmlSerializer xSer = new XmlSerializer(typeof(T));
            StringReader sr = null;
            try
            {
                sr = new StringReader(strXml);
                return xSer.Deserialize(XmlReader.Create(sr, CreateReaderSettings())) as T;
            }
            catch
            {
                throw new Exception("反序列化出错");
            }
            finally
            {
                if (null != sr)
                {
                    sr.Close();
                }
            }
        }

        /// <summary>
        /// DTD content is ignored and no XmlResolver is set, so parsing never fetches external DTDs
        /// or entities that a document refers to.
        /// </summary>
        static XmlReaderSettings CreateReaderSettings()
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            return settings;
        }

        /// <summary>
        /// 对象转化成xml字符串
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <returns></returns>
        public static string ObjectToString<T>(T t) where T : class
        {
            // StringWriter reports UTF-16 as its encoding, so the XML declaration in the returned
            // text names utf-16.
            StringBuilder sb = new StringBuilder();
            XmlSerializer xSer = new XmlSerializer(typeof(T));
            StringWriter sw = null;
            try
            {
                 sw = new StringWriter(sb);
                 xSer.Serialize(sw, t);

                return sb.ToString();
            }
            catch
            {
                throw new Exception("序列化出错");
            }
            finally
            {
                if (null != sw)
                {
                    sw.Close();
                }
            }
        }



        /// <summary>
        /// Shared key that GetProxyInfo passes to DESDecrypt. Its ASCII bytes become the Triple DES
        /// key, so it must encode to 16 or 24 bytes or the Key setter throws.
        /// </summary>
        public static string desKey = "REPLACE_WITH_24CHAR_KEY_";


        /// <summary>
        /// ECB mode uses no IV, so the same text under the same key always gives the same Base64
        /// output. The provider's default padding fills the last 8-byte block.
        /// </summary>
        public static string DESEncrypt(string stringToEncrypt, string key24String)
        {
            TripleDESCryptoServiceProvider new3DES = new TripleDESCryptoServiceProvider();
            new3DES.Key = Encoding.ASCII.GetBytes(key24String);
            new3DES.Mode = CipherMode.ECB;
            ICryptoTransform desEncrypt = new3DES.CreateEncryptor();
            byte[] buffer = Encoding.UTF8.GetBytes(stringToEncrypt);
            return Convert.ToBase64String(desEncrypt.TransformFinalBlock(buffer, 0, buffer.Length));
        }

        /// <summary>
        /// Reverses DESEncrypt: Base64 text to bytes, decrypt in ECB with PKCS7 padding, then
        /// decode as UTF-8. Bad Base64, a wrong key or a padding mismatch throws to the caller.
        /// </summary>
        public static string DESDecrypt(string stringToDecrypt, string key24String)
        {
            TripleDESCryptoServiceProvider new3DES = new TripleDESCryptoServiceProvider();
            new3DES.Key = Encoding.ASCII.GetBytes(key24String);
            new3DES.Mode = CipherMode.ECB;
            new3DES.Padding = PaddingMode.PKCS7;
            ICryptoTransform desDecrypt = new3DES.CreateDecryptor();
            string result = null;
            try
            {
                byte[] buffer = Convert.FromBase64String(stringToDecrypt);
                result = Encoding.UTF8.GetString(desDecrypt.TransformFinalBlock(buffer, 0, buffer.Length));
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
    }
}
