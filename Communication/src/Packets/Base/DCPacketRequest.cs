/*
 * Base for request packets; parsing a received request advances the shared identifier counter.
 */
using System;
using Communication.Protocol;

namespace Communication.Packets.Base
{
    public class DCPacketRequest : DCPacket
    {
        public DCPacketRequest()
        {
        }
        public DCPacketRequest(Byte[] Data)
            : base(Data)
        {
            DCPacket.CreateIdentifer();
        }
    }


}
