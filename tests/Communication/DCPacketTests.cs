/*
 * Builds one DCPacket frame and checks that reading it back gives the same header and data. It
 * also checks that VerifyFrame rejects a changed or short frame, finds a frame behind one extra
 * leading byte, and that SetIdentifer keeps the frame valid.
 */
using System.Collections.Generic;
using System.Linq;
using Communication.Packets.Base;
using Communication.Protocol;
using Xunit;

namespace Tests.Communication
{
    public class DCPacketTests
    {
        static byte[] Frame()
        {
            var packet = new DCPacket();
            packet.UserID = 42;
            packet.UserType = DCUserType.Public;
            // Identifier 7 and four data bytes, with UserID 42 and the Public user type set first,
            // so all of them can be matched after reading back.
            packet.Init(7, DCProtocolCommand.GetHotSearchList, 1, 0, new byte[] { 1, 2, 3, 4 });
            return packet.ToBinary();
        }

        [Fact]
        public void AFrameReadsBackItsHeaderAndData()
        {
            var read = new DCPacket(Frame());
            Assert.Equal(DCFrameVerifyResult.OK, read.VerifyResult);
            Assert.Equal(DCProtocolCommand.GetHotSearchList, read.Command);
            Assert.Equal(7u, read.Identifer);
            Assert.Equal(42ul, read.UserID);
            Assert.Equal(DCUserType.Public, read.UserType);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, read.Data.ToArray());
        }

        [Fact]
        public void AChangedOrShortFrameFailsVerification()
        {
            byte[] frame = Frame();
            int start, count;
            // Flipping every bit of byte 29 keeps the frame's length and shape, so only the
            // checksum check catches the change.
            frame[29] ^= 0xFF;
            Assert.Equal(DCFrameVerifyResult.ChecksumMismatch, DCPacket.VerifyFrame(frame.ToList(), out start, out count));
            // A frame cut to its first 20 bytes is reported as invalid rather than as a checksum
            // mismatch.
            Assert.Equal(DCFrameVerifyResult.InvalidFrame, DCPacket.VerifyFrame(Frame().Take(20).ToList(), out start, out count));
        }

        [Fact]
        public void AFrameAfterAStrayByteIsFoundWithItsLength()
        {
            byte[] frame = Frame();
            int start, count;
            // With one byte in front, VerifyFrame reports start 1 and a count equal to the frame's
            // own length, so the extra byte is left out of the frame.
            Assert.Equal(DCFrameVerifyResult.OK, DCPacket.VerifyFrame(new[] { (byte)0x68 }.Concat(frame).ToList(), out start, out count));
            Assert.Equal(1, start);
            Assert.Equal(frame.Length, count);
        }

        [Fact]
        public void SetIdentiferKeepsTheFrameValid()
        {
            var packet = new DCPacket(Frame());
            // The identifier changes after the frame is built, so the read-back only verifies if
            // SetIdentifer also brings the checksum up to date.
            packet.SetIdentifer(99);
            var read = new DCPacket(packet.ToBinary());
            Assert.Equal(DCFrameVerifyResult.OK, read.VerifyResult);
            Assert.Equal(99u, read.Identifer);
        }
    }
}
