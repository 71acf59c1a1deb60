/*
 * Sends packets on behalf of a request id and exposes the protocol version in use, a resolver
 * manager and an id generator. SendMessages and SetMessageId take an IMessageIdReceiver to report
 * the assigned ids, and Reset returns the sender to its start state.
 */
using System.Collections.Generic;
using QuavaRel.ActionProtocol.BL.SpecificRequestResolvers.Interfaces;
using QuavaRel.ActionProtocol.Protocol;
using QuavaRel.ActionProtocol.Protocol.MessagePackets;
using QuavaRel.ActionProtocol.Helpers.Generators;

namespace QuavaRel.ActionProtocol.BL.Interfaces
{
    internal interface IMessageSender
    {
        ProtocolVersion ProtocolVersion { get; set; }
        ISpecificRequestResolverManager RequestResolverManager { get; }
        IdGeneratorMaxValue IDGenerator { get; }
        void SendMessage(MessagePacket packet, int requestId);
        void SendMessages(List<MessagePacket> packets, int requestId, IMessageIdReceiver idReceiver);
        void SetMessageId(MessagePacket packet, int requestId, IMessageIdReceiver idReceiver);
        void Reset();
    }
}
