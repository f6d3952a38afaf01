/*
 * Builds and reads the CommitFeedback request. The plaintext holds one byte each for language,
 * user type, Type and EveryTime, then the eight-byte UserID. After that come SubType, Location,
 * SuggestTopic and Content as zero-terminated UTF-8 strings, followed by zero or more
 * zero-terminated image paths. The sending constructor encrypts this with DESUtil under
 * _EncryptKey and hands it to Init. The receiving constructor decrypts the base class's Data and
 * walks the same layout. IsPictureFormat filters paths on both sides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils.Security;
using System.Text.RegularExpressions;

namespace Communication.Packets.User
{
    public class DCPacketCommitFeedbackRequest : DCPacketRequest
    {
        private byte[] _EncryptKey = new byte[] { 0x21, 0x22, 0x23, 0x24, 0x25, 0x26, 0x27, 0x28 };
        public DCLanguage Language = DCLanguage.ENU;
        private Int16 _Type;
        public Int16 Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        private string _SubType;
        public string SubType
        {
            get { return _SubType; }
            set { _SubType = value; }
        }
        private string _Location;
        public string Location
        {
            get { return _Location; }
            set { _Location = value; }
        }
        private Int16 _EveryTime;
        public Int16 EveryTime
        {
            get { return _EveryTime; }
            set { _EveryTime = value; }
        }
        private string _SuggestTopic;
        public string SuggestTopic
        {
            get { return _SuggestTopic; }
            set { _SuggestTopic = value; }
        }
        private string _Content;
        public string Content
        {
            get { return _Content; }
            set { _Content = value; }
        }

        private List<string> _imgUrls;

        public List<string> ImgUrls
        {
            get { return _imgUrls; }
            set { _imgUrls = value; }
        }

        public DCPacketCommitFeedbackRequest(byte[] Data)
            : base(Data)
        {
            byte[] src = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            Language = (DCLanguage)src[0];
            UserType = (DCUserType)src[1];
            // Type and EveryTime travel as one byte each, so only their low eight bits survive.
            // For example, a Type of 300 is written as (byte)300 = 44 and read back as 44. Values
            // read here are always 0 to 255.
            Type = src[2];
            EveryTime = src[3];
            int index = 4;
            // Take(8) returns fewer bytes if the buffer is short, and ToUInt64 then throws.
            byte[] temp = src.Skip(index).Take(8).ToArray();
            UserID = BitConverter.ToUInt64(temp, 0);
            index += 8;
            temp = src.Skip(index).TakeWhile((value, a) => value != 0).ToArray();
            this.SubType = Encoding.UTF8.GetString(temp);
            index += temp.Length + 1;
            temp = src.Skip(index).TakeWhile((value, a) => value != 0).ToArray();
            Location = Encoding.UTF8.GetString(temp);
            index += temp.Length + 1;
            temp = src.Skip(index).TakeWhile((value, a) => value != 0).ToArray();
            SuggestTopic = Encoding.UTF8.GetString(temp);
            index += temp.Length + 1;
            temp = src.Skip(index).TakeWhile((value, a) => value != 0).ToArray();
            Content = Encoding.UTF8.GetString(temp);
            index += temp.Length + 1;

            ImgUrls = new List<string>();
            // Every byte after Content's terminator is treated as a run of image paths. Each pass
            // advances index by at least one, so the loop ends. Entries failing IsPictureFormat,
            // including empty strings from stray zero bytes, are skipped. For example, "C:\a.png"
            // plus 0 adds one entry.
            while (index < src.Length)
            {
                temp = src.Skip(index).TakeWhile((value, a) => value != 0).ToArray();
                string img = Encoding.UTF8.GetString(temp);
                if (IsPictureFormat(img))
                    ImgUrls.Add(img);
                index += temp.Length + 1;
            }
        }
        public DCPacketCommitFeedbackRequest(DCLanguage Language,
            DCUserType UserType,
            UInt64 UserID,
            Int16 Type,
            string SubType,
            string Location,
            Int16 EveryTime,
            string SuggestTopic,
            string Content, List<string> imgs = null)
        {
            this.Language = Language;
            this.UserType = UserType;
            this.Type = Type;
            this.EveryTime = EveryTime;
            this.UserID = UserID;
            this.SubType = SubType;
            this.Location = Location;
            this.SuggestTopic = SuggestTopic;
            this.Content = Content;

            // ImgUrls keeps the caller's list as given. It may be null and may hold entries that
            // the filter below leaves out of the payload.
            this.ImgUrls = imgs;
            List<byte> result = new List<byte>();
            result.Add((byte)Language);
            result.Add((byte)UserType);
            result.Add((byte)Type);
            result.Add((byte)EveryTime);
            result.AddRange(BitConverter.GetBytes(UserID));
            result.AddRange(Encoding.UTF8.GetBytes(SubType));
            result.Add(0);
            result.AddRange(Encoding.UTF8.GetBytes(Location));
            result.Add(0);
            result.AddRange(Encoding.UTF8.GetBytes(SuggestTopic));
            result.Add(0);
            result.AddRange(Encoding.UTF8.GetBytes(Content));
            result.Add(0);

            // With a null or empty list, the payload ends at Content's terminator, and the reader
            // then produces an empty ImgUrls.
            if (imgs != null && imgs.Count > 0)
            {
                foreach (var item in imgs)
                {
                    if (IsPictureFormat(item))
                    {
                        result.AddRange(Encoding.UTF8.GetBytes(item));
                        result.Add(0);
                    }
                }
            }
            byte[] data = DESUtil.Encrypt(result.ToArray(), _EncryptKey);
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.CommitFeedback, 1, 0, data.ToArray());
        }
        private bool IsPictureFormat(string imgUrl)
        {
            // A match needs a drive letter and colon, then a backslash and at least one character,
            // ending in one of the listed extensions written all upper or all lower case. So
            // "C:\pics\a.png" matches, while a path beginning with "http" or ending in ".Png" does
            // not.
            string pattern = @"^[a-zA-Z]:(\\.+)(.JPEG|.jpeg|.JPG|.jpg|.GIF|.gif|.BMP|.bmp|.PNG|.png)$";
            Match mc = Regex.Match(imgUrl, pattern);
            return mc.Success;
        }
    }
}
