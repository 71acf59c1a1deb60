/*
 * Base for per-request-type handlers. PrepareMessages builds the packets to send for a request,
 * and PublishMessages interprets one controller reply to it, given that reply's message id.
 */
using System.Collections.Generic;
using QuavaRel.ActionProtocol.BL.RequestItems;
using QuavaRel.ActionProtocol.Exceptions;
using QuavaRel.ActionProtocol.Protocol.MessagePackets;

namespace QuavaRel.ActionProtocol.BL.SpecificRequestResolvers.Interfaces
{
    internal abstract class SpecificRequestResolver   
    {
        public abstract List<MessagePacket> PrepareMessages(RequestItem request);
        public abstract void PublishMessages(RequestItem request, MessagePacket packet, int messageId);
    }
}
