using System.IO;
using System.Linq;
using System.IO.Compression;

namespace Communication.Utils
{
    public class CompressionUtil
    {
        /// <summary>
        /// Compresses a stream of data using GZIP.
        /// </summary>
        /// <param name="source">The stream of data to be compressed.</param>
        /// <param name="dest">The stream that receives the compressed data.</param>
        public static void Compress(Stream source, Stream dest)
        {
            using (GZipStream s = new GZipStream(dest, CompressionMode.Compress, true))
            {
                byte[] buffer = new byte[1024];
                int len;

                while ((len = source.Read(buffer, 0, buffer.Length)) > 0)
                {
                    s.Write(buffer, 0, len);
                }
            }//end using
        }//end function

        /// <summary>
        /// Decompresses a stream of data using GZIP.
        /// </summary>
        /// <param name="source">The stream of compressed data.</param>
        /// <param name="dest">The stream that receives the decompressed data.</param>
        public static void Decompress(Stream source, Stream dest)
        {
            using (GZipStream s = new GZipStream(source, CompressionMode.Decompress, true))
            {
                byte[] buffer = new byte[1024];
                int len;

                while ((len = s.Read(buffer, 0, buffer.Length)) > 0)
                {
                    dest.Write(buffer, 0, len);
                }
            }//end using
        }//end function

        /// <summary>
		///  将一个传入的字节数组使用GZIP压缩
		/// </summary>
		/// <param name="Source">源数据</param>
		/// <returns>压缩后的数据</returns>
		public static byte[] Compress(byte[] Source)
        {
            MemoryStream ms = new MemoryStream();
            GZipStream zipStream = new GZipStream(ms, CompressionMode.Compress);
            zipStream.Write(Source, 0, Source.Length);
            zipStream.Close();
            return ms.ToArray();
        }//End Function

        /// <summary>
        /// 将一个传入的字节数组执行GZIP解压
        /// </summary>
        /// <param name="Source">源数据</param>
        /// <returns>解压缩之后的数据</returns>
        public static byte[] Decompress(byte[] Source)
        {
            MemoryStream ms = new MemoryStream();
            GZipStream zipStream = new GZipStream(new MemoryStream(Source), CompressionMode.Decompress);
            byte[] bytes = new byte[4096];
            int n = 0;
            int TotalSize = 0;
            while (true)
            {
                n = zipStream.Read(bytes, 0, bytes.Length);
                if (n > 0)
                {
                    ms.Write(bytes, 0, n);
                    TotalSize += n;
                }
                else
                {
                    zipStream.Close();
                    break;
                }
            }//end while
            return ms.ToArray().Take(TotalSize).ToArray();
        }//End Function

    }//end class CompressionUtil
}
