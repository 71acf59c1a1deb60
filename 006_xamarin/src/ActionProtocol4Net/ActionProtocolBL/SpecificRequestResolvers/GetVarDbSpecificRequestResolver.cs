/*
 * Turns a get-variable-DB request into one data request packet per non-null name and handles each
 * reply. Every reply becomes a ResultItem that is passed to the update callback and added to the
 * request's results. GetVarDBsRequestData counts the replies, and when the count reaches the
 * number of non-null names the done callback receives the whole result list.
 */
using System.Collections.Generic;
using QuavaRel.ActionProtocol.BL.RequestItems;
using QuavaRel.ActionProtocol.BL.ResultItems;
using QuavaRel.ActionProtocol.BL.SpecificRequestResolvers.Interfaces;
using QuavaRel.ActionProtocol.Callback;
using QuavaRel.ActionProtocol.Exceptions;
using QuavaRel.ActionProtocol.Helpers;
using QuavaRel.ActionProtocol.Protocol.MessagePackets;
using QuavaRel.ActionProtocol.Protocol.MessagePackets.VariableObjects;

namespace QuavaRel.ActionProtocol.BL.SpecificRequestResolvers
{
    internal class GetVarDbSpecificRequestResolver : SpecificRequestResolver, IVarDbSpecificRequestResolver
    {

        public override List<MessagePacket> PrepareMessages(RequestItem request)
        {
            string[] names = null;
            if (request.SpecificRequestData is GetVarDBsRequestData)
            {
                names = ((GetVarDBsRequestData) request.SpecificRequestData).Names;
            }
            if (names.Length == 0)
                return null;
            var toSend = new List<MessagePacket>(names.Length);
            for (var i = 0; i < names.Length; i++)
            {
                // Null entries are skipped to match the count kept in GetVarDBsRequestData. For
                // example, three names with one null send two packets and expect two replies.
                if (names[i] != null)
                    toSend.Add(new ClientGetDataRequestPacket(-1, names[i]));
            }
            return toSend;
        }

        public override void PublishMessages(RequestItem request, MessagePacket packet, int messageId)
        {
            IResult result = null;
            ResultItem resultItem = null;
            if (packet is ClientGetDataResponsePacket)
            {
                result = ((ClientGetDataResponsePacket) packet).VariableObjects[0];
                // A reply whose first variable object is empty is reported as an Error, carrying a
                // newly built "Unsupported" response packet instead of the data.
                if (((VariableObjectType1) result).VariableObject == null)
                {
                    resultItem = new ResultItem(ResultType.Error,
                        new ClientRequestResponsePacket(0, 0, 0,"Unsupported"), request.Id, messageId);
                }
                else
                {
                    resultItem = new ResultItem(ResultType.Done, result, request.Id, messageId);
                }
                CallbackHelper.SafeInvokeUpdateCallback(request.Callback, resultItem);
            }
            else
            {
                try
                {
                    // Any other packet must be a request response, which is reported as a
                    // NackError. A packet of a different type fails the cast and ends in
                    // UnexpectedControllerResponse before the reply is counted.
                    result = (ClientRequestResponsePacket)packet;
                    resultItem = new ResultItem(ResultType.NackError, result, request.Id, messageId);
                    CallbackHelper.SafeInvokeUpdateCallback(request.Callback, resultItem);
                }
                catch (System.InvalidCastException)
                {
                    throw new UnexpectedControllerResponse();
                }
            }
            var resultData = (GetVarDBsRequestData)request.SpecificRequestData;
            request.AddResultItem(resultItem);
            // The result is stored before counting so the done callback sees it. Replies past the
            // expected count raise OverflowException, which is swallowed: such replies are still
            // stored and sent as updates but trigger no second done callback.
            try
            {
                if (resultData.StringResolved())
                {
                    CallbackHelper.SafeInvokeDoneCallback(request.Callback, request.Results);
                }
            }
            catch (System.OverflowException) { /*ignore*/ }
        }

    }
}
