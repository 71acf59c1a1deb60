/*
 * First step of the challenge login: it sends Login, Manufacturer and HaspSerialNumber but not the
 * password. When the controller answers with a login challenge, it queues a new LoginChallenge
 * request through the request data's writer. That request's resolver sends the hash and reports
 * the outcome.
 */
using System.Collections.Generic;
using QuavaRel.ActionProtocol.BL.RequestItems;
using QuavaRel.ActionProtocol.BL.SpecificRequestResolvers.Interfaces;
using QuavaRel.ActionProtocol.Exceptions;
using QuavaRel.ActionProtocol.Protocol.MessagePackets;

namespace QuavaRel.ActionProtocol.BL.SpecificRequestResolvers
{
    internal class LoginSpecificRequestResolver : SpecificRequestResolver
    {
        public override List<MessagePacket> PrepareMessages(RequestItem request)
        {
            var loginRequestData = ((LoginRequestData) request.SpecificRequestData);
            var toSend = new List<MessagePacket>();
            toSend.Add(new ClientLoginPacket(loginRequestData.Login, loginRequestData.Manufacturer, loginRequestData.HaspSerialNumber));
            return toSend;
        }

        public override void PublishMessages(RequestItem request, MessagePacket packet, int messageId)
        {
            if (packet.TypeOfMessage == MessagePacketType.LoginChallenge)
            {
                var loginData = (LoginRequestData) request.SpecificRequestData;
                // The password enters only the challenge hash. The new request gets a null
                // callback, so the outcome is reported through the challenge resolver's
                // LoginCallback.
                loginData.AdditionalMessageWriter.NewRequest(RequestType.LoginChallenge,
                    new LoginChallengeRequestData(loginData.Password,((ClientLoginChallengePacket)packet).Md5Bytes),null);
            }
            else
            {
                throw new UnexpectedControllerResponse();
            }
        }
    }
}
