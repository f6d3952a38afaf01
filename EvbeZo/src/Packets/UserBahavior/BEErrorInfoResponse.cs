/*
 * Declares a response type with no data or behaviour beyond DCPacketResponse.
 */
using Communication.Packets.Base;
using EvbeZo.Protocol;
using Pellato.Helper;

namespace EvbeZo.Packets.UserBahavior
{
    public class BEErrorInfoResponse : DCPacketResponse
    {
        public BEErrorInfoResponse() : base() { }
    }
}
