/*
 * Carries a feedback image upload. The body is a language byte, the UTF-8 file suffix, a zero
 * terminator, then the raw image bytes, all DES-encrypted with the class key. One constructor
 * builds and encrypts this layout and initializes a single-frame FeedbackUploadImg packet. The
 * other decrypts the data and splits it back into the three fields.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils;

using Communication.Utils.Security;

namespace Communication.Packets.User
{
    /// <summary>
    /// 请求：上传图片 - 反馈
    /// </summary>
    public class DCPacketUploadFeedbackImgRequest : DCPacketRequest
    {
        public DCLanguage Language = DCLanguage.CHS;

        public byte[] ImageBytes { get; set; }

        public string SuffixName { get; set; }

        private byte[] _EncryptKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        public DCPacketUploadFeedbackImgRequest(byte[] Data)
            : base(Data)
        {
            byte[] decrypt = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            int index = 1;
            this.Language = (DCLanguage)decrypt[0];
            // The suffix runs from byte 1 up to the first zero byte. For "png" that is bytes 1 to
            // 3, so index becomes 1 + 3 + 1 = 5, the first image byte.
            byte[] array = decrypt.Skip(index).TakeWhile(value => value != 0).ToArray();
            this.SuffixName = Encoding.UTF8.GetString(array);
            index = index + array.Length + 1;
            // The index i stays below decrypt.Length, so every byte after the terminator becomes
            // the image.
            array = decrypt.Skip(index).TakeWhile((value, i) => i < decrypt.Length).ToArray();
            this.ImageBytes = array;
        }

        public DCPacketUploadFeedbackImgRequest(
            DCLanguage Language,
            byte[] ImageBytes, string SuffixName)
        {
            List<byte> array = new List<byte>();
            array.Add((byte)Language);
            // A null suffix is written as empty, which leaves only the zero terminator after the
            // language byte.
            array.AddRange(Encoding.UTF8.GetBytes(SuffixName ?? ""));
            array.Add(0);
            array.AddRange(ImageBytes);
            byte[] encrypt = DESUtil.Encrypt(array.ToArray(), _EncryptKey);

            Init(GetIdentifer(), DCProtocolCommand.FeedbackUploadImg, 1, 0, encrypt);
        }
    }
}
