/*
 * Commander runs protocol work on one background task. Login calls, plain requests and follow-up
 * writes wrap their arguments in workers and enqueue them on a bounded queue, and Run dequeues and
 * executes them in order. A login worker first opens the controller stream with a fixed protocol
 * version, then asks the resolver for the login packets and hands them to the message manager,
 * which acts as both sender and receiver. The loop depends on the IsRunning flag and on the
 * queue's run and exit state. Login calls restart both before they enqueue, and ShutDown empties
 * the queue and clears message id state.
 */
using QuavaRel.ActionProtocol.BL.Interfaces;
using QuavaRel.ActionProtocol.BL.RequestItems;
using QuavaRel.ActionProtocol.BL.SpecificRequestResolvers;
using QuavaRel.ActionProtocol.BL.SpecificRequestResolvers.Interfaces;
using QuavaRel.ActionProtocol.Callback;
using QuavaRel.ActionProtocol.Communication;
using QuavaRel.ActionProtocol.Protocol.MessagePackets;
using QuavaRel.MenuProtocol.Threading;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace QuavaRel.ActionProtocol.BL
{
    internal class Commander : IAdditionalMessageWriter
    {
        /// <summary>
        /// Capacity handed to the worker queue; what happens past it is up to QueueForThreading.
        /// </summary>
        public static readonly int MaxQueueMessages = 10;

        private ActionProtocolImpl _actionProtocolImpl;
        private IRequestItems _requestItems;
        private IRequestRemover _remover;
        private ISpecificRequestResolverManager _specificRequestManager;
        private IMessageSender _sender;
        private IMessageReceiver _receiver;
        private ControllerCommunicationStream _communicationStream;

        /// <summary>
        /// Backing value for IsRunning, 1 while the worker loop should continue; an int so
        /// Interlocked can read and write it from several threads.
        /// </summary>
        private int _isRunning = 0;

        internal bool IsRunning
        {
            // CompareExchange with both values 0 never changes the field, so it acts only as an
            // atomic read.
            get { return Interlocked.CompareExchange(ref _isRunning, 0, 0) == 1; }
            set { Interlocked.Exchange(ref _isRunning, value == true ? 1 : 0); }
        }

        private Task _thread;

        private QueueForThreading<IWorker> _queue = new QueueForThreading<IWorker>(MaxQueueMessages);

        public Commander(ActionProtocolImpl actionProtocolImpl)
        {
            _actionProtocolImpl = actionProtocolImpl;
            _requestItems = actionProtocolImpl;
            // The implementation also serves as the login callback passed to the message manager.
            var loginCallback = _actionProtocolImpl;
            _remover = actionProtocolImpl;

            _specificRequestManager = new SpecificRequestResolverManager();
            _communicationStream = new ControllerCommunicationStream();
            _sender = new MessageManager(_communicationStream, _requestItems, _specificRequestManager, loginCallback, _actionProtocolImpl.IsDesktop);
            // The cast relies on MessageManager implementing both interfaces, so the object that
            // records outgoing message ids also resolves incoming packets.
            _receiver = (IMessageReceiver)_sender;

            // Starts the worker loop at construction so requests can be queued straight away.
            CheckRunningThread();
        }

        public void PlainLogin(PlainLoginRequestData plainLoginRequestData, ILoginCallback callback)
        {
            // Login calls restart the loop and re-enable the queue in case an earlier ShutDown
            // exited the queue or cleared the running flag.
            CheckRunningThread();
            _queue.Run();
            _queue.Enqueue(new Worker<PlainLoginRequestData, ILoginCallback> { Work = PlainLoginOwnThread, Data1 = plainLoginRequestData, Data2 = callback });
        }

        public void Login(LoginRequestData loginRequestData, ILoginCallback callback)
        {
            CheckRunningThread();
            _queue.Run();
            _queue.Enqueue(new Worker<LoginRequestData, ILoginCallback> { Work = LoginOwnThread, Data1 = loginRequestData, Data2 = callback });
        }

        public void MakeRequest(RequestItem request)
        {
            // Unlike login, a plain request never restarts the loop; while it is stopped the
            // request is dropped and its callback is never invoked.
            if (IsRunning == false)
            {
                return;
            }
            _queue.Enqueue(new Worker<RequestItem> { Work = MakeRequestOwnThread, Data = request });
        }

        internal void ShutDown(bool fromConnectionManager)
        {
            // The running flag is cleared only on desktop; elsewhere IsRunning stays true, so the
            // next CheckRunningThread reuses the existing task instead of starting one.
            if (_actionProtocolImpl.IsDesktop)
            {
                StopRunningThread();
            }
            _queue.RemoveAllItems();
            _queue.Exit();

            // A caller other than the connection manager also gets the TCP connection closed here.
            if(fromConnectionManager == false)
            {
                _communicationStream.CloseTcpConnection(String.Empty, false);
            }

            // Reset restarts message id generation, and ClearData zeroes the active count and
            // empties the id-to-request map, so replies from the old session cannot be matched to
            // requests.
            _sender.Reset();
            ((IIdBinder)_sender).ClearData();
        }

        private void PlainLoginOwnThread(PlainLoginRequestData plainLoginRequestData, ILoginCallback callback)
        {
            string connectionResult;
            try
            {
                // Plain login speaks protocol 1.1; the sender's version is set before Connect so
                // the action packets built afterwards use it.
                _sender.ProtocolVersion = Protocol.ProtocolVersion.ProtocolVersion1_1;
                connectionResult = _communicationStream.Connect(plainLoginRequestData.Ip, plainLoginRequestData.Port, _receiver, _actionProtocolImpl, Protocol.ProtocolVersion.ProtocolVersion1_1, false);
            }
            catch (TaskCanceledException)
            {
                // Cancellation ends the attempt without notifying the callback.
                return;
            }
            catch (Exception)
            {
                // Any other connect failure is reported with a generic message.
                callback.FailedConnectToController("Connection failed");
                return;
            }
            // Connect returns null on success; any other string is the failure reason passed to
            // the callback.
            if (connectionResult != null)
            {
                callback.FailedConnectToController(connectionResult);
                return;
            }
            // The login request has id 0, so every message id it generates is mapped to request 0
            // in the message manager.
            List<MessagePacket> messagePackets = _specificRequestManager.GetSpecificRequestResolver(RequestType.PlainLogin).PrepareMessages(new RequestItem(0, RequestType.PlainLogin, null, plainLoginRequestData, _remover));

            _sender.SendMessages(messagePackets, 0, null);
        }

        private void LoginOwnThread(LoginRequestData loginRequestData, ILoginCallback callback)
        {
            string connectionResult;
            try
            {
                // Same sequence as plain login, but with protocol 1.2 and the Login resolver.
                _sender.ProtocolVersion = Protocol.ProtocolVersion.ProtocolVersion1_2;
                connectionResult = _communicationStream.Connect(loginRequestData.Ip, loginRequestData.Port, _receiver, _actionProtocolImpl, Protocol.ProtocolVersion.ProtocolVersion1_2, false);
            }
            catch (TaskCanceledException)
            {
                return;
            }
            catch (Exception)
            {
                callback.FailedConnectToController("Connection failed");
                return;
            }
            if (connectionResult != null)
            {
                callback.FailedConnectToController(connectionResult);
                return;
            }
            List<MessagePacket> messagePackets = _specificRequestManager.GetSpecificRequestResolver(RequestType.Login).PrepareMessages(new RequestItem(0, RequestType.Login, null, loginRequestData, _remover));

            _sender.SendMessages(messagePackets, 0, null);
        }

        private void MakeRequestOwnThread(RequestItem request)
        {
            List<MessagePacket> packets = _specificRequestManager.GetSpecificRequestResolver(request.TypeOfRequest).PrepareMessages(request);

            // A resolver returns null when it has nothing to send; the request then completes at
            // once with no results.
            if (packets == null)
            {
                ResponseEmptyRequest(request);
                return;
            }

            // The request is passed as the id receiver so it learns each message id generated for
            // its packets.
            _sender.SendMessages(packets, request.Id, request);
        }

        private void ResponseEmptyRequest(RequestItem request)
        {
            // Completes the request through its callback with an empty result list.
            request.Callback.Done(new List<BL.ResultItems.ResultItem>());
        }

        private void WriteAdditionalMessagesOwnThread(List<MessagePacket> packets, int requestId)
        {
            // Null follow-up packets mean the request is finished; it is looked up by id and
            // completed with an empty list.
            if(packets == null)
            {
                ResponseEmptyRequest(_requestItems.GetRequest(requestId));
                return;
            }
            _sender.SendMessages(packets, requestId, null);
        }

        private void StopRunningThread()
        {
            IsRunning = false;
        }
        #region thread
        private void Run()
        {
            // Polls instead of blocking, sleeping 1 ms when the queue is empty; IsRunning is
            // checked on each pass, so clearing it stops the loop after the current worker.
            while (IsRunning)
            {
                IWorker worker = _queue.Dequeue();
                if (worker != null)
                {
                    worker.DoWork();
                }
                else
                {
                    Thread.Sleep(1);
                }
            }
        }

        private void CheckRunningThread()
        {
            // An exception from a worker escapes Run and faults the task while IsRunning is still
            // 1, so the flag is cleared and the session shut down before a new task can start.
            if (_thread != null && _thread.Status == TaskStatus.Faulted)
            {
                StopRunningThread();
                ShutDown(false);
            }

            _queue.Run();

            // A new task starts only while the flag is off, so repeated calls on a live loop do
            // not start a second one.
            if (IsRunning == false)
            {
                IsRunning = true;
                _thread = new Task(Run);
                _thread.Start();
            }
        }
        #endregion


        /// <summary>
        /// Resolvers call this to queue follow-up packets; they are dropped when the loop is
        /// stopped or the connection state is NotConnected.
        /// </summary>
        void IAdditionalMessageWriter.WriteAdditionalMessages(List<MessagePacket> packets, int requestId)
        {
            if(IsRunning == false)
            {
                return;
            }

            if(_actionProtocolImpl.CurrentState == ActionProtocolConnectionState.NotConnected)
            {
                return;
            }
            // Queuing instead of sending directly keeps all writes on the worker task, in order
            // with other queued requests.
            _queue.Enqueue(new Worker<List<MessagePacket>, int> { Work = WriteAdditionalMessagesOwnThread, Data1 = packets, Data2 = requestId });
        }



    }
}
