/*
 * Splits a buffer of back-to-back packets into packet objects. Each pass reads the six-byte header
 * and lets CreateMessagePacket pick the subclass by type. The subclass then reads its own body,
 * and any body bytes it left unread are skipped so the next header starts at the right offset. An
 * unknown type throws out of the loop, and no packets are returned.
 */
using System.Collections.Generic;

using QuavaRel.ActionProtocol.Exceptions;
using QuavaRel.ActionProtocol.Helpers;

namespace QuavaRel.ActionProtocol.Protocol.MessagePackets
{
    class MessagePacketFactory
    {
        public static MessagePacket[] UnmarshalMessages( ByteBuffer buffer )
        {
            var bList = new List<MessagePacket>();

            // Runs until no unread bytes remain, so the buffer is expected to end exactly on a
            // packet boundary.
            while (buffer.GetUnreadedBytes() > 0)
            {
                int id = buffer.ReadInt16BigEndian();
                MessagePacketType packetType = ( MessagePacketType )buffer.ReadUInt16BigEndian();
                int packetLength = buffer.ReadUInt16BigEndian();

                // The length field includes the header, which is already consumed, so the body
                // ends packetLength minus 6 bytes ahead; e.g. a packet starting at 0 with length
                // 20 has read its header by position 6 and has its marker at 20.
                int expectedmarker = buffer.ReadingPosition + (packetLength - MessagePacket.HeaderLength);

                MessagePacket p = CreateMessagePacket( id, packetType );
                if (p != null)
                {
                    p.UnmarshalSpecificMessage( buffer );

                    // Only moves forward: if a body read past the marker, the position is not
                    // rewound.
                    if (expectedmarker - buffer.ReadingPosition > 0)
                    {
                        buffer.SkipBytes( expectedmarker - buffer.ReadingPosition );
                    }

                    bList.Add( p );
                }
            }

            return bList.ToArray();
        }

        /// <summary>
        /// Returns an empty packet of the subclass for the type, carrying the header ID; the two
        /// login types are constructed without it.
        /// </summary>
        public static MessagePacket CreateMessagePacket( int packetID, MessagePacketType packetType )
        {
            switch ( packetType )
            {
                case MessagePacketType.CommandRequest:
                    return new ClientCommandRequestPacket( packetID );
                case MessagePacketType.GetDataRequest:
                    return new ClientGetDataRequestPacket( packetID );
                case MessagePacketType.DataResponse:
                    return new ClientGetDataResponsePacket( packetID );
                case MessagePacketType.ListRequest:
                    return new ClientListRequestPacket( packetID );
                case MessagePacketType.ListResponse:
                    return new ClientListResponsePacket( packetID );
                case MessagePacketType.OptDataRequest:
                    return new ClientGetDataOptRequestPacket( packetID );
                case MessagePacketType.OptDataResponse:
                    return new ClientGetDataOptResponsePacket( packetID );
                case MessagePacketType.OptListRequest:
                    return new ClientListOptRequestPacket( packetID );
                case MessagePacketType.OptListResponse:
                    return new ClientListOptResponsePacket( packetID );
                case MessagePacketType.PlainLoginRequest:
                    return new ClientPlainLoginPacket();
                case MessagePacketType.RequestResponse:
                    return new ClientRequestResponsePacket( packetID );
                case MessagePacketType.SetDataRequest:
                    return new ClientSetDataRequestPacket( packetID );
                case MessagePacketType.SetDataResponse:
                    return new VariableObjects.ClientSetDataResponsePacket( packetID );
                case MessagePacketType.LoginRequest:
                    return new ClientLoginPacket();
                case MessagePacketType.ChallengeResponse:
                    return new ClientChallengeResponsePacket( packetID );
                case MessagePacketType.LoginChallenge:
                    return new ClientLoginChallengePacket( packetID );

                // Any type not listed here aborts the whole parse in UnmarshalMessages.
                default:
                    throw new ActionNotSupportedException();
            }
        }
    }
}
