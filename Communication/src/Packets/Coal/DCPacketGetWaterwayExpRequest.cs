/*
 * Requests waterway freight data for a port name and an IsStart flag, using the same layout as the
 * railway request. That layout is a language byte, then four BitConverter bytes for IsStart, then
 * the UTF-8 port name ended by a zero byte. Only the command, GetWaterway, tells the two requests
 * apart. The payload is encrypted with DESUtil without compression, and the parsing constructor
 * only decrypts it.
 */
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Communication.Packets.Coal
{
    /// <summary>
    /// 海运运费请求
    /// </summary>
    public class DCPacketGetWaterwayExpRequest : DCPacketRequest
    {
        //加密密钥
        private byte[] _EncryptKey = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        public DCLanguage Language = DCLanguage.CHS;

        private string _PortName;

        public string PortName
        {
            get { return _PortName; }
            set { _PortName = value; }
        }

        private int _IsStart;

        public int IsStart
        {
            get { return _IsStart; }
            set { _IsStart = value; }
        }

        public DCPacketGetWaterwayExpRequest(byte[] Data)
            : base(Data)
        {
            byte[] jData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            this.Language = (DCLanguage)jData[0];
            int displacement = 1;

            // Take(4) assumes at least five decrypted bytes; with fewer, seg is too short and
            // BitConverter.ToInt32 throws.
            byte[] seg = jData.Skip(displacement).Take(4).ToArray();//IsStart
            this.IsStart = BitConverter.ToInt32(seg, 0);
            displacement += 4;

            // The port name runs from offset 5 to the first zero byte, so a name containing a zero
            // byte would be cut short.
            seg = jData.Skip(displacement).TakeWhile((value, index) => value != 0).ToArray();//PortName
            this.PortName = Encoding.UTF8.GetString(seg);
            displacement += seg.Length + 1;
        }

        public DCPacketGetWaterwayExpRequest(DCLanguage Language, DCUserType userType, UInt64 userId, string portName, int isStart)
        {
            this.UserID = userId;
            this.UserType = userType;

            List<byte> data = new List<byte>();
            data.Add((byte)Language);
            data.AddRange(BitConverter.GetBytes(isStart));
            data.AddRange(Encoding.UTF8.GetBytes(portName));
            data.Add((byte)0);

            byte[] eData = DESUtil.Encrypt(data.ToArray(), _EncryptKey);
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetWaterway, 1, 0, eData.Skip(0).ToArray());
        }
    }
}
