/*
 * Builds a request into packets and appends extra packets for a given request id to a list.
 */
using System.Collections.Generic;
using QuavaRel.ActionProtocol.BL.RequestItems;
using QuavaRel.ActionProtocol.Protocol.MessagePackets;

namespace QuavaRel.ActionProtocol.BL.Interfaces
{
    internal interface IAdditionalMessageWriter
    {
        void MakeRequest(RequestItem request);
        void WriteAdditionalMessages(List<MessagePacket> packets, int requestId);
    }
}
