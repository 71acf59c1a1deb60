/*
 * Second step of the challenge login: it sends the MD5 answer computed in
 * LoginChallengeRequestData and turns the controller's reply into a LoginCallback call. Only a
 * request response is accepted. Any other reply, or a response in an unexpected state, throws
 * UnexpectedControllerResponse.
 */
using System.Collections.Generic;
using QuavaRel.ActionProtocol.BL.RequestItems;
using QuavaRel.ActionProtocol.BL.SpecificRequestResolvers.Interfaces;
using QuavaRel.ActionProtocol.Callback;
using QuavaRel.ActionProtocol.Exceptions;
using QuavaRel.ActionProtocol.Protocol.MessagePackets;

namespace QuavaRel.ActionProtocol.BL.SpecificRequestResolvers
{
    internal class LoginChallengeSpecificRequestResolver : SpecificRequestResolver, ILoginSpecificRequestResolver
    {
        public ILoginCallback LoginCallback { get; set; }

        public override List<MessagePacket> PrepareMessages(RequestItem request)
        {
            var loginRequestData = ((LoginChallengeRequestData)request.SpecificRequestData);
            var toSend = new List<MessagePacket>();
            toSend.Add(new ClientChallengeResponsePacket(loginRequestData.Md5));
            return toSend;
        }

        public override void PublishMessages(RequestItem request, MessagePacket packet, int messageId)
        {
            // With no LoginCallback set, the reply is dropped before any check, so even an
            // unexpected packet throws nothing.
            if (LoginCallback == null)
                return;
            if (packet.TypeOfMessage == MessagePacketType.RequestResponse)
            {
                var message = (ClientRequestResponsePacket) packet;
                if (message.NackCode == 0 && message.Status == ClientRequestResponsePacket.RequestState.Performed)
                {
                    LoginCallback.LoginSucceeded();
                }
                else if ((message.NackCode == 13 || message.NackCode == 12) && message.Status == ClientRequestResponsePacket.RequestState.Nack)
                {
                    LoginCallback.LoginFailed(message.NackInfo);
                }
                else
                {
                    throw new UnexpectedControllerResponse();
                }
            }
            else
            {
                throw new UnexpectedControllerResponse();
            }
        }
    }
}
