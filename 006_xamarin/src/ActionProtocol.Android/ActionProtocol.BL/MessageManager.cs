/*
 * Frames outgoing message packets into action packets, gives each packet a generated message id,
 * and records which request that id belongs to so replies can be routed back. SendMessages counts
 * the packets as outstanding, splits lists longer than 30 into chunks, and each chunk gets its ids
 * under a lock before it is serialized and written to the byte writer. ProcessReceivedMessages
 * does the reverse: it lowers the outstanding count, maps each packet's id back to its request,
 * and hands the packet to the resolver for that request type. The outstanding count switches the
 * writer's timeout on while replies are pending and off at zero.
 */
using QuavaRel.ActionProtocol.BL.Interfaces;
using QuavaRel.ActionProtocol.BL.RequestItems;
using QuavaRel.ActionProtocol.BL.ResultItems;
using QuavaRel.ActionProtocol.BL.SpecificRequestResolvers.Interfaces;
using QuavaRel.ActionProtocol.Helpers.Generators;
using QuavaRel.ActionProtocol.Loger;
using QuavaRel.ActionProtocol.Protocol;
using QuavaRel.ActionProtocol.Protocol.MessagePackets;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuavaRel.ActionProtocol.BL
{
    internal class MessageManager : IMessageSender, IMessageReceiver, IIdBinder
    {
        /// <summary>
        /// Most message packets allowed in one action packet; longer lists are split into chunks of
        /// this size.
        /// </summary>
        public const int MaxMessagesPerPacket = 30;        
        public const int InitialListCapacity = 100;

        /// <summary>
        /// Guards MessageIdToRequestId; the second lock guards _activeRequests.
        /// </summary>
        private object _lockObjectMessageIdToRequestid = new object();
        private object _lockObjectActiveRequestCount = new object();


        private ActionPacket _currentActionPacket;
        private IByteWriter _byteWriter;
        private IRequestItems _items;
        private Callback.ILoginCallback _loginCallback;
        /// <summary>
        /// Packets sent minus packets received; at zero the writer's timeout is disabled.
        /// </summary>
        private int _activeRequests;
        private Protocol.ProtocolVersion _protocolVersion = Protocol.ProtocolVersion.ProtocolVersion1_2;//latest protocol default.

        public MessageManager(IByteWriter writer, IRequestItems requestItems, SpecificRequestResolvers.Interfaces.ISpecificRequestResolverManager specificRequestResolverManager
            ,Callback.ILoginCallback loginCallback,  bool isDesktop)
        {
            // Only the writer and request items are checked; the resolver manager and login
            // callback may be null.
            if (writer == null || requestItems == null)
            {
                throw new NullReferenceException();
            }
            if (!isDesktop)
            {
                // On non-desktop the shared static maximum drops to 500 before the generator reads
                // it, so this and later instances all use that bound.
                ProtocolConstants.MaxMessagePacketId = 500;
            }
            IDGenerator = new IdGeneratorMaxValue(ProtocolConstants.MaxMessagePacketId, false);
            RequestResolverManager = specificRequestResolverManager;
            _loginCallback = loginCallback;
            _items = requestItems;
            _byteWriter = writer;
            MessageIdToRequestId = new List<int>(InitialListCapacity);

        }

        /// <summary>
        /// Indexed by message id, holding the request id that sent it.
        /// </summary>
        public List<int> MessageIdToRequestId { get; private set; }
        public IdGeneratorMaxValue IDGenerator { get; private set; }

        public ISpecificRequestResolverManager RequestResolverManager { get; private set; }

        public Protocol.ProtocolVersion ProtocolVersion
        {
            get
            {
                return _protocolVersion;
            }
            set
            {
                _protocolVersion = value;
            }


        }

        #region receive

        public void ProcessReceivedMessages(List<MessagePacket> packets)
        {
            lock (_lockObjectActiveRequestCount)
            {
                // Each received packet counts as the reply to one sent packet; the timeout is
                // updated under the same lock.
                _activeRequests -= packets.Count();
                CheckActiveRequests();
            }

            foreach (MessagePacket packet in packets)
            {
                int requestId = 0;
                RequestItem request;
                try
                {
                    lock (_lockObjectMessageIdToRequestid)
                    {
                        // The message id is used directly as a list index; an id with no slot
                        // throws ArgumentOutOfRangeException, which becomes an
                        // InternalProtocolException below.
                        requestId = MessageIdToRequestId[packet.ID];
                    }

                    request = _items.GetRequest(requestId);
                }
                catch (IndexOutOfRangeException)
                {
                    ActionProtocolImpl.Log.Error("Request id overflow id =" + requestId);
                    throw new Exceptions.InternalProtocolException("Request id overflow");
                }
                catch (ArgumentOutOfRangeException)
                {
                    ActionProtocolImpl.Log.Error("Request id overflow id =" + requestId);
                    throw new Exceptions.InternalProtocolException("Request id overflow");
                }
                catch(NullReferenceException)
                {
                    ActionProtocolImpl.Log.Error("Request id null ref");
                    throw new Exceptions.InternalProtocolException("Request id null ref");
                }

                // Login-type resolvers get the login callback set before each reply is published
                // to them.
                if (request.TypeOfRequest == RequestType.PlainLogin || request.TypeOfRequest == RequestType.LoginChallenge)
                {
                    ((ILoginSpecificRequestResolver)RequestResolverManager.GetSpecificRequestResolver(request.TypeOfRequest)).LoginCallback = _loginCallback;
                }

                // The resolver interprets the packet; the packet's own id is passed as the message
                // id.
                RequestResolverManager.GetSpecificRequestResolver(request.TypeOfRequest).PublishMessages(request, packet, packet.ID);
            }            
        }
        #endregion


        #region send

        public void SendMessage(MessagePacket packet, int requestId)
        {
        }

        public void SendMessages(List<MessagePacket> packets, int requestId, IMessageIdReceiver receiver)
        {
            lock (_lockObjectActiveRequestCount)
            {
                // Packets are counted before they are written, so the timeout is already on while
                // writing.
                _activeRequests += packets.Count();
                CheckActiveRequests();
            }

            // Example: 30 packets go as one action packet; 65 are grouped by index / 30 into 0–29,
            // 30–59 and 60–64, giving three action packets under the same request id.
            if (packets.Count <= MaxMessagesPerPacket)
            {
                SendOneActionPacket(packets, requestId, receiver);
            }
            else
            {
                foreach (List<MessagePacket> splitPackets in packets.Select((x,i) => new {Index = i, Value = x})
                    .GroupBy(x => x.Index / MaxMessagesPerPacket)
                    .Select(x => x.Select(v => v.Value).ToList())
                    .ToList())
                {
                    SendOneActionPacket(splitPackets, requestId, receiver);
                }
            }
        }

        public void SetMessageId(MessagePacket packet, int requestId, IMessageIdReceiver receiver)
        {
            // Each packet gets a fresh id, recorded against the request and reported to the
            // receiver when one is given.
            int id = IDGenerator.GenerateId();
            packet.ID = id;
            SetMessageIdToRequestId(id, requestId);
            if (receiver != null)
            {
                receiver.SetId(id);
            }
            
        }

        #endregion

        public void Reset()
        {
            // Only id generation restarts here; the map and the count are cleared by ClearData.
            IDGenerator.Reset();
        }

        #region private
        private void SendOneActionPacket(List<MessagePacket> packets, int requestId, IMessageIdReceiver receiver)
        {
            if (packets.Count > MaxMessagesPerPacket)
            {
                throw new Exceptions.ActionNotSupportedException();
            }
            // Each chunk gets a new action packet with the current protocol version.
            _currentActionPacket = new ActionPacket(ProtocolVersion);

            // The lock is held across the whole chunk so its ids and map entries are recorded
            // together; SetMessageIdToRequestId takes the same lock again, which Monitor allows
            // because it is reentrant.
            lock (_lockObjectMessageIdToRequestid)
            {
                foreach (MessagePacket packet in packets)
                {
                    SetMessageId(packet, requestId, receiver);
                }
            }

            _currentActionPacket.SetMessagePacketList(packets);
            SendCurrentActionPacket();
        }

        private void SendCurrentActionPacket()
        {
            byte[] data = _currentActionPacket.GetByteArray();
            _byteWriter.WriteBytes(data);
        }

        /// <summary>
        /// Callers hold the count lock before calling this.
        /// </summary>
        private void CheckActiveRequests()
        {
            if (_activeRequests == 0)
            {
                _byteWriter.SetTimeoutEnabled(false);
            }
            else
            {
                _byteWriter.SetTimeoutEnabled(true);
            }
        }

        #endregion

        public void SetMessageIdToRequestId(int messageId, int requestId)
        {
            lock (_lockObjectMessageIdToRequestid)
            {
                // An id at or past the end is appended at index Count, which equals the id only
                // when ids arrive in order: with Count 3, id 3 lands at index 3, while id 1
                // replaces slot 1 in place.
                if (MessageIdToRequestId.Count <= messageId)
                {
                    MessageIdToRequestId.Add(requestId);
                }
                else
                {
                    MessageIdToRequestId[messageId] = requestId;
                }
            }
        }

        /// <summary>
        /// Zeroes the count, which turns the timeout off, and empties the map, so ids sent earlier
        /// no longer resolve to a request.
        /// </summary>
        public void ClearData()
        {
            lock (_lockObjectActiveRequestCount)
            {
                _activeRequests = 0;
                CheckActiveRequests();
            }

            lock (_lockObjectMessageIdToRequestid)
            {
                MessageIdToRequestId.Clear();
            }
        }
    }
    
}
