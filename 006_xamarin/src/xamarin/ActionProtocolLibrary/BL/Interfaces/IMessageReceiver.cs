/*
 * Processes a batch of received message packets passed as a list.
 */
using System.Collections.Generic;
using QuavaRel.ActionProtocol.Protocol.MessagePackets;

namespace QuavaRel.ActionProtocol.BL.Interfaces
{
    internal interface IMessageReceiver
    {
        void ProcessReceivedMessages(List<MessagePacket> packets);
    }
}
