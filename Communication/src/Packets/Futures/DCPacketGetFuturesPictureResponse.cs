/*
 * Packs a list of futures image records into a response packet. The building constructor writes a
 * result code and a 4-byte record count. For each record it then writes an 8-byte Id, a 4-byte
 * Priority, and zero-terminated UTF-8 ColumnId and Images, and it DES-encrypts the result without
 * compression under GetFuturesPicture. The byte[] constructor decrypts and walks the records with
 * a running offset, so each field's position depends on the lengths of all strings before it.
 */
using System;
using System.Linq;
using System.Text;

using Communication.Protocol;
using Communication.Utils.Security;
using Communication.DataModels;
using Communication.Packets.Base;
using System.Collections.Generic;

namespace Communication.Packets.Futures
{
    public class DCPacketGetFuturesPictureResponse : DCPacketResponse
    {
        public List<DCFuturesImages> DCFuturesImagesList;
        public string ParentId { get; set; }
        private byte[] _EncryptKey = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
        public DCLanguage Language = DCLanguage.CHS;

        public DCPacketGetFuturesPictureResponse(byte[] Data) : base(Data)
        {
            DCFuturesImagesList = new List<DCFuturesImages>();
            byte[] bufferTemp = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            ResultCode = (DCResultCode)bufferTemp[0];
            int currentIndex = 1;

            byte[] buffer = bufferTemp.Skip(currentIndex).Take(4).ToArray();
            // The count drives the loop, so it must match the number of records actually written.
            // BitConverter uses the machine's byte order, which both ends must share.
            int count = BitConverter.ToInt32(buffer, 0);
            currentIndex += 4;
            for (int i = 0; i < count; i++)
            {
                DCFuturesImages futuresImages = new DCFuturesImages();

                // Each record takes 12 fixed bytes plus both strings and their terminators. A
                // first record with ColumnId "c1" and Images "x.png" spans indices 5 to 25, and
                // the next record starts at 26.
                buffer = bufferTemp.Skip(currentIndex).Take(8).ToArray();
                futuresImages.Id = BitConverter.ToInt64(buffer, 0);
                currentIndex += 8;

                buffer = bufferTemp.Skip(currentIndex).Take(4).ToArray();
                futuresImages.Priority = BitConverter.ToInt32(buffer, 0);
                currentIndex += 4;

                buffer = bufferTemp.Skip(currentIndex).TakeWhile((value, index) => value != 0).ToArray();
                futuresImages.ColumnId = Encoding.UTF8.GetString(buffer);
                currentIndex += buffer.Length + 1;
		
		        buffer = bufferTemp.Skip(currentIndex).TakeWhile((value, index) => value != 0).ToArray();
                futuresImages.Images = Encoding.UTF8.GetString(buffer);
                currentIndex += buffer.Length + 1;

                DCFuturesImagesList.Add(futuresImages);
            }
        }

        public DCPacketGetFuturesPictureResponse(DCResultCode ResultCode, List<DCFuturesImages> futuresImagesList)
        {
            this.ResultCode = ResultCode;
            this.DCFuturesImagesList = futuresImagesList;
            List<byte> buffer = new List<byte>();
            buffer.Add((byte)ResultCode);

            // A null list is sent as count zero, so the decoder produces an empty list.
            int totalParentCount = (futuresImagesList == null) ? 0 :futuresImagesList.Count;
            buffer.AddRange(BitConverter.GetBytes(totalParentCount));

            if (totalParentCount > 0)
            {
                foreach (DCFuturesImages c in futuresImagesList)
                {
                    buffer.AddRange(BitConverter.GetBytes(c.Id));
                    buffer.AddRange(BitConverter.GetBytes(c.Priority));
                    buffer.AddRange(Encoding.UTF8.GetBytes(c.ColumnId ?? ""));
                    buffer.Add((byte)0);
                    buffer.AddRange(Encoding.UTF8.GetBytes(c.Images ?? ""));
                    buffer.Add((byte)0);
                }
            }
            
            byte[] bufferEncryption = DESUtil.Encrypt(buffer.ToArray(), _EncryptKey);

            Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetFuturesPicture, 1, 0, bufferEncryption);
        }
    }
}
