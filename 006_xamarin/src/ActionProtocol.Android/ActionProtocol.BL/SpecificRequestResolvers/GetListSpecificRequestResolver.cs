/*
 * Runs a paged list request. PrepareMessages builds one list request packet from the request's
 * namespace and filter. Each list response marks the request as answered, stores and reports the
 * page, and queues a follow-up request continuing from the page's last item. A request-response
 * packet ends the exchange: Done gets the collected results if any page arrived, otherwise a
 * single NackError result.
 */
using QuavaRel.ActionProtocol.BL.Interfaces;
using QuavaRel.ActionProtocol.BL.RequestItems;
using QuavaRel.ActionProtocol.BL.ResultItems;
using QuavaRel.ActionProtocol.BL.SpecificRequestResolvers.Interfaces;
using QuavaRel.ActionProtocol.Helpers;
using QuavaRel.ActionProtocol.Loger;
using QuavaRel.ActionProtocol.Protocol.MessagePackets;
using System.Collections.Generic;
using System.Linq;

namespace QuavaRel.ActionProtocol.BL.SpecificRequestResolvers
{
    internal class GetListSpecificRequestResolver : SpecificRequestResolver, IGetListSpecificRequestResolver
    {
        public override List<MessagePacket> PrepareMessages(RequestItem request)
        {
            GetListRequestData data = (GetListRequestData)request.SpecificRequestData;
            MessagePacket packet = new ClientListOptRequestPacket(-1, data.Namespace, data.Filter);
            List<MessagePacket> result = new List<MessagePacket>();
            result.Add(packet);
            return result;
        }

        public override void PublishMessages(RequestItem request, MessagePacket packet, int messageId)
        {
            // A request-response packet always ends the exchange.
            if (packet is ClientRequestResponsePacket)
            {
                IResult responsePacket = (ClientRequestResponsePacket)packet;
                // The flag is set by the list-response branch below, so it is true once at least
                // one page was received.
                if (((GetListRequestData)request.SpecificRequestData).ResponseIsRecieved)//its true if response is recieved
                {
                    // Done receives every page result collected through AddResultItem.
                    CallbackHelper.SafeInvokeDoneCallback(request.Callback, request.Results);
                }
                else
                {
                    //request end with error
                    ResultItem resultItem = new ResultItem(ResultType.NackError, responsePacket, request.Id, messageId);
                    // The same NackError item goes to Update and is then the only item passed to
                    // Done.
                    CallbackHelper.SafeInvokeUpdateCallback(request.Callback, resultItem);
                    CallbackHelper.SafeInvokeDoneCallback(request.Callback, new List<ResultItem> { resultItem });
                }
            }
            else if (packet is ClientListOptResponsePacket)
            {
                ClientListOptResponsePacket p = (ClientListOptResponsePacket)packet;
                IResult responsePacket = (ClientListOptResponsePacket)packet;
                GetListRequestData data = (GetListRequestData)request.SpecificRequestData;
                // Set before the follow-up is queued so a closing request-response packet
                // completes with results rather than an error.
                data.ResponseIsRecieved = true;
                IAdditionalMessageWriter writer = data.AdditionalMessageWriter;
                // The follow-up continues from the page's last item; Last throws on an empty
                // ResponseItems list, and the writer drops the follow-up if the loop has stopped
                // or the connection is down.
                writer.WriteAdditionalMessages(new List<MessagePacket> 
                    { GetSecondaryRequestMessagePacket(request, p.ResponseItems.Last()) }
                    , request.Id);

                // Each page is reported at once as a Done result and also stored for the final
                // Done call.
                ResultItem resultItem = new ResultItem(ResultType.Done, responsePacket, request.Id, messageId);
                CallbackHelper.SafeInvokeUpdateCallback(request.Callback, resultItem);
                request.AddResultItem(resultItem);
            }
            else
            {
                // Any other packet type is logged and raised as an unexpected controller response.
                ActionProtocolImpl.Log.Error(LogStringBuilder.StrangeResponseMessagePacket(request.ToString(), packet.ToString()));
                throw new Exceptions.UnexpectedControllerResponse();
            }
        }

        public MessagePacket GetSecondaryRequestMessagePacket(RequestItem request, ClientListOptResponseItem lastItem)
        {
            // A fresh first packet is rebuilt from the request's namespace and filter, then marked
            // to continue from the last received item.
            ClientListOptRequestPacket p = (ClientListOptRequestPacket)PrepareMessages(request).First();
            p.SetResponseForSecondaryPacket(lastItem);
            return p;
        }
    }
}
