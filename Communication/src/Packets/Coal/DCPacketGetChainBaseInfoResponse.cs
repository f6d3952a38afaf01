/*
 * Carries seven reference datasets for the coal chain in one packet: transport modes, ports, coal,
 * power plants, price ports, provinces and railway stations. The sending constructor serializes
 * each one to JSON and joins the UTF-8 texts with a zero byte after each. It then compresses the
 * whole buffer, encrypts it with DESUtil and hands it to Init under the ChainBaseInfo command. The
 * receiving constructor works in reverse order, decrypting, then decompressing, then cutting the
 * buffer at each zero byte. Both constructors must keep the same seven-field order, because
 * segments are matched only by position.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.DataModels;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils;
using Communication.Utils.Security;

namespace Communication.Packets.Coal
{
    /// <summary>
    /// Coal chain基础信息响应
    /// </summary>
    public class DCPacketGetChainBaseInfoResponse : DCPacketRequest
    {
        //加密密钥
        private byte[] _EncryptKey = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        public DCLanguage Language = DCLanguage.CHS;
        private List<DCTranSport> _tranSport;

        public List<DCTranSport> tranSport
        {
            get { return _tranSport; }
            set { _tranSport = value; }
        }

        private List<DCPort> _port;

        public List<DCPort> port
        {
            get { return _port; }
            set { _port = value; }
        }

        private List<DCCoal> _coal;

        public List<DCCoal> coal
        {
            get { return _coal; }
            set { _coal = value; }
        }

        private List<DCPowerPlant> _PowerPlant;

        public List<DCPowerPlant> PowerPlant
        {
            get { return _PowerPlant; }
            set { _PowerPlant = value; }
        }

        private List<DCPricePort> _pricePort;

        public List<DCPricePort> pricePort
        {
            get { return _pricePort; }
            set { _pricePort = value; }
        }

        private Provinces _provinces;

        public Provinces provinces
        {
            get { return _provinces; }
            set { _provinces = value; }
        }

        private DCRailwayDic _railwayDic;

        /// <summary>
        /// 铁路站点信息
        /// </summary>
        public DCRailwayDic railwayDic
        {
            get { return _railwayDic; }
            set { _railwayDic = value; }
        }

        /// <summary>
        /// The order of fields here fixes the wire layout that the byte-array constructor reads
        /// back, so any segment added, removed or reordered must be changed in both places.
        /// </summary>
        public DCPacketGetChainBaseInfoResponse(List<DCTranSport> tranSport, List<DCPort> port, List<DCCoal> coal, List<DCPowerPlant> PowerPlant, List<DCPricePort> pricePort, Provinces provinces, DCRailwayDic railwayDic)
        {
            var data = new List<byte>();

            data.AddRange(Encoding.UTF8.GetBytes(Pellato.Helper.JsonHelper.ToJson(tranSport)));
            // The zero byte is the only separator, so a zero byte inside the JSON bytes would
            // split that segment and shift every later one.
            data.Add(0);

            data.AddRange(Encoding.UTF8.GetBytes(Pellato.Helper.JsonHelper.ToJson(port)));
            data.Add(0);

            data.AddRange(Encoding.UTF8.GetBytes(Pellato.Helper.JsonHelper.ToJson(coal)));
            data.Add(0);

            data.AddRange(Encoding.UTF8.GetBytes(Pellato.Helper.JsonHelper.ToJson(PowerPlant)));
            data.Add(0);

            data.AddRange(Encoding.UTF8.GetBytes(Pellato.Helper.JsonHelper.ToJson(pricePort)));
            data.Add(0);

            data.AddRange(Encoding.UTF8.GetBytes(Pellato.Helper.JsonHelper.ToJson(provinces)));
            data.Add(0);

            data.AddRange(Encoding.UTF8.GetBytes(Pellato.Helper.JsonHelper.ToJson(railwayDic)));
            data.Add(0);

            // Compression runs before encryption, so the parser must decrypt first and decompress
            // second.
            var zData = CompressionUtil.Compress(data.ToArray());
            var eData = DESUtil.Encrypt(zData, _EncryptKey);
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.ChainBaseInfo, 1, 0, eData);
        }

        /// <summary>
        /// Holds the most recent segment while parsing, and its length moves the read offset
        /// forward after each field.
        /// </summary>
        private byte[] seg = new byte[] { };

        public DCPacketGetChainBaseInfoResponse(byte[] Data)
            : base(Data)
        {
            // These empty lists are replaced below by whatever deserialization returns, so they do
            // not survive a normal parse.
            tranSport = new List<DCTranSport>();
            port = new List<DCPort>();
            coal = new List<DCCoal>();
            PowerPlant = new List<DCPowerPlant>();
            pricePort = new List<DCPricePort>();

            var jData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            jData = CompressionUtil.Decompress(jData);

            // The first segment starts at offset zero and runs to the first zero byte, or to the
            // end of the buffer if there is none.
            seg = jData.TakeWhile(m => m != 0).ToArray();
            var str_tranSport = Encoding.UTF8.GetString(seg);
            tranSport = Pellato.Helper.JsonHelper.FromJsonTo<List<DCTranSport>>(str_tranSport);

            //一次指针移动到下一个.
            int index = seg.Length + 1;
            // The offset adds one for the separator. With a 10-byte first segment, reading resumes
            // at 11, and a 20-byte second segment then moves it to 32. If the buffer runs short,
            // Skip past the end yields nothing and the deserializer gets an empty string.
            seg = jData.Skip(index).TakeWhile(m => m != 0).ToArray();
            var str_port = Encoding.UTF8.GetString(seg);
            port = Pellato.Helper.JsonHelper.FromJsonTo<List<DCPort>>(str_port);

            //再指针移动
            index += seg.Length + 1;
            seg = jData.Skip(index).TakeWhile(m => m != 0).ToArray();
            var str_coal = Encoding.UTF8.GetString(seg);
            coal = Pellato.Helper.JsonHelper.FromJsonTo<List<DCCoal>>(str_coal);

            //再指针移动
            index += seg.Length + 1;
            seg = jData.Skip(index).TakeWhile(m => m != 0).ToArray();
            var str_PowerPlant = Encoding.UTF8.GetString(seg);
            PowerPlant = Pellato.Helper.JsonHelper.FromJsonTo<List<DCPowerPlant>>(str_PowerPlant);

            //再指针移动
            index += seg.Length + 1;
            seg = jData.Skip(index).TakeWhile(m => m != 0).ToArray();
            var str_pricePort = Encoding.UTF8.GetString(seg);
            pricePort = Pellato.Helper.JsonHelper.FromJsonTo<List<DCPricePort>>(str_pricePort);

            //再指针移动
            index += seg.Length + 1;
            seg = jData.Skip(index).TakeWhile(m => m != 0).ToArray();
            var str_provinces = Encoding.UTF8.GetString(seg);
            // Provinces is a single object, not a list, and it gets no empty default before this
            // line.
            provinces = Pellato.Helper.JsonHelper.FromJsonTo<Provinces>(str_provinces);

            //再指针移动
            index += seg.Length + 1;
            seg = jData.Skip(index).TakeWhile(m => m != 0).ToArray();
            var str_railwayDic = Encoding.UTF8.GetString(seg);
            railwayDic = Pellato.Helper.JsonHelper.FromJsonTo<DCRailwayDic>(str_railwayDic);

            //再指针移动
            index += seg.Length + 1;
        }
    }
}
