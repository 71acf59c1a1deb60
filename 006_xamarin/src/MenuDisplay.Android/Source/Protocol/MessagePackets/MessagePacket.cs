/*
 * Base for protocol messages: a subclass supplies its body bytes and body length, and GetBytes
 * writes a six-byte header of three big-endian 16-bit fields (ID, type and total length) in front
 * of the body. Reading the header is left to the caller, which then calls UnmarshalSpecificMessage
 * for the body.
 */
using System;

using QuavaRel.ActionProtocol.Helpers;
using QuavaRel.ActionProtocol.Interfaces;

namespace QuavaRel.ActionProtocol.Protocol.MessagePackets
{
    public abstract class MessagePacket : IMessagePacket, IByteSupplier
    {
        public static readonly int HeaderLength = 6;

        public abstract void UnmarshalSpecificMessage(ByteBuffer buffer);
        protected abstract void GetSpecificMessageBytes(ByteBuffer buffer);
        protected abstract int GetMessageDataLength();

        protected MessagePacket( int id, MessagePacketType type )
        {
            this.ID = id;
            this.TypeOfMessage = type;
        }

        public MessagePacketType TypeOfMessage { get; private set; }
        public int ID { get; set; }

        public int LengthTotal
        {
            get { return this.GetMessageDataLength() + HeaderLength; }
        }

        public void GetBytes( ByteBuffer buffer )
        {
            buffer.WriteUInt16BigEndian( this.ID );
            buffer.WriteUInt16BigEndian( ( int )this.TypeOfMessage );
            // The length counts the header too, so a 10-byte body writes 16 here.
            buffer.WriteUInt16BigEndian( this.LengthTotal );
            this.GetSpecificMessageBytes( buffer );
        }

        public override string ToString()
        {
            return String.Format( "TypeOfMessage: {0}, ID: {1}, LengthTotal: {2} \n",
                                    this.TypeOfMessage, this.ID, this.LengthTotal );
        }
    }
}
