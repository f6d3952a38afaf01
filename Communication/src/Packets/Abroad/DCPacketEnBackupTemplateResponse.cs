/*
 * Response packet for the backup-template command whose payload is a single result-code byte
 * encrypted with DESUtil under the class key. One constructor decrypts an incoming frame's data
 * and reads that byte; the other encrypts a given code and builds the frame under the current
 * shared identifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Communication.Utils;
using Communication.Utils.Security;
using Communication.Protocol;
using Communication.DataModels;
using Communication.Packets.Base;

namespace Communication.Packets.Abroad
{
    public class DCPacketEnBackupTemplateResponse : DCPacketResponse
    {
        byte[] _EncryptKey = new Byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        public DCPacketEnBackupTemplateResponse(Byte[] Data)
            : base(Data)
        {
            Byte[] DecryptRawData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            // Overrides the ResultCode the base constructor read from the still-encrypted first
            // data byte.
            this.ResultCode = (DCResultCode)DecryptRawData[0];
        }

        public DCPacketEnBackupTemplateResponse(DCResultCode ResultCode)
        {
            List<Byte> lstData = new List<Byte>() { };
            this.ResultCode = ResultCode;
            lstData.Add((byte)ResultCode);

            Byte[] EncryptedRawData = DESUtil.Encrypt(lstData.ToArray(), _EncryptKey);

            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.EnBackupTemplate, 1, 0, EncryptedRawData);
        }
    }
}
