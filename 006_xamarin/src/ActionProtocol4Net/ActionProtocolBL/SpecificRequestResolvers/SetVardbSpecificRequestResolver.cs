/*
 * Sends a single set-data packet built from the request's namespace and variable object, and
 * completes the request on its first reply. A set-data response must carry exactly one non-null
 * operation state, which becomes a Done result. A request response becomes a NackError result. In
 * both cases the update callback fires, then the done callback with all results; any other packet
 * throws UnexpectedControllerResponse.
 */
using System;
using System.Collections.Generic;
using QuavaRel.ActionProtocol.BL.RequestItems;
using QuavaRel.ActionProtocol.BL.ResultItems;
using QuavaRel.ActionProtocol.BL.SpecificRequestResolvers.Interfaces;
using QuavaRel.ActionProtocol.Exceptions;
using QuavaRel.ActionProtocol.Helpers;
using QuavaRel.ActionProtocol.Protocol.MessagePackets;
using QuavaRel.ActionProtocol.Protocol.MessagePackets.VariableObjects;

namespace QuavaRel.ActionProtocol.BL.SpecificRequestResolvers
{
    internal class SetVardbSpecificRequestResolver : SpecificRequestResolver, ISetVardbSpecificRequestResolver
    {

        public override List<MessagePacket> PrepareMessages(RequestItem request)
        {
            var setRequestData = ((SetVardbRequestData)request.SpecificRequestData);
            // Capacity 1, because one packet carries the whole variable object.
            var toSend = new List<MessagePacket>(1);
            toSend.Add(new ClientSetDataRequestPacket(setRequestData.Namespace, setRequestData.VariableObject));
            return toSend;
        }

        public override void PublishMessages(RequestItem request, MessagePacket packet, int messageId)
        {
            IResult result = null;
            ResultItem resultItem = null;
            if (packet is ClientSetDataResponsePacket)
            {
                var responseList = ((ClientSetDataResponsePacket)packet).OperationState;
                // A null list, an empty list, a list with several entries, or a null entry is
                // treated as a protocol error, and no callback runs.
                if (responseList == null || responseList.Count != 1 || responseList[0] == null)
                {
                    throw new InternalProtocolException("Set data response has invalid result struct list");
                }
                result = responseList[0];

                resultItem = new ResultItem(ResultType.Done, result, request.Id, messageId);
                // The result is added before the callbacks so the list handed to the done callback
                // already contains it.
                request.AddResultItem(resultItem);

                CallbackHelper.SafeInvokeUpdateCallback(request.Callback, resultItem);
                CallbackHelper.SafeInvokeDoneCallback(request.Callback, request.Results);
            }
            else
            {
                try
                {
                    result = (ClientRequestResponsePacket)packet;
                    resultItem = new ResultItem(ResultType.NackError, result, request.Id, messageId);
                    request.AddResultItem(resultItem);
                    CallbackHelper.SafeInvokeUpdateCallback(request.Callback, resultItem);
                    CallbackHelper.SafeInvokeDoneCallback(request.Callback, request.Results);
                }
                catch (System.InvalidCastException)
                {
                    throw new UnexpectedControllerResponse();
                }
            }
        }
    }
}
