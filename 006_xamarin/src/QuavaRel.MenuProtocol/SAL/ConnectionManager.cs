namespace QuavaRel.MenuProtocol.SAL
{
    using System;
    using System.Net.Sockets;
    using BL;
    using BL.Model;
    using BL.Protocol;

    /// <summary>
    /// TCP connection of one menu panel: socket, reader, writer, sender and listener
    /// </summary>
    internal class ConnectionManager : IConnectionLostHandler
    {
        /// <summary>
        /// handler told when the connection is lost
        /// </summary>
        private readonly IConnectionLostHandler _connectionLostHandler;

        private readonly DataModel _model;

        private readonly object _lockObj = new object();

        private TcpClient _tcpClient;

        private DataListener _dataListener;

        public ConnectionManager(IConnectionLostHandler connectionLostHandler, DataModel model)
        {
            _connectionLostHandler = connectionLostHandler;
            _model = model;
        }

        public MessageSender MessageSender { get; private set; }

        /// <summary>
        /// connect to the controller and start listening
        /// </summary>
        /// <returns>null on success, else the error message</returns>
        public string Connect(LoginData loginData, bool isDesktop, bool ipv6)
        {
            var tcpClient = new TcpClient(ipv6 ? AddressFamily.InterNetworkV6 : AddressFamily.InterNetwork);
            try
            {
                if (!tcpClient.ConnectAsync(loginData.IP, loginData.Port).Wait(loginData.ConnectionTimeout))
                {
                    tcpClient.Close();
                    return "Connection timeout";
                }
            }
            catch (AggregateException e)
            {
                tcpClient.Close();
                throw e.InnerException as SocketException ?? new SocketException((int)SocketError.HostNotFound);
            }

            lock (_lockObj)
            {
                var handler = new ConnectionLostRelay(this, tcpClient);
                var reader = new ValueReader(handler);
                var writer = new ValueWriter(handler);
                reader.SetStream(tcpClient.GetStream());
                writer.SetStream(tcpClient.GetStream());

                MessageSender = new MessageSender(_model);
                MessageSender.SetWriter(writer);

                _tcpClient = tcpClient;
                _dataListener = new DataListener(reader, MessageSender, _model, handler, isDesktop);
                _dataListener.Start();
                MessageSender.SendHostInfo();
            }
            return null;
        }

        /// <summary>
        /// close the current connection and tell the handler
        /// </summary>
        public void OnConnectionLost()
        {
            OnConnectionLost(null);
        }

        private void OnConnectionLost(TcpClient lostClient)
        {
            lock (_lockObj)
            {
                if (lostClient != null && lostClient != _tcpClient)
                {
                    // a connection already closed
                    return;
                }
                if (_tcpClient != null)
                {
                    _dataListener.Stop();
                    _tcpClient.Close();
                    _tcpClient = null;
                }
            }
            _connectionLostHandler.OnConnectionLost();
        }

        /// <summary>
        /// handler of one connection, so that a closed connection does not close the next one
        /// </summary>
        private class ConnectionLostRelay : IConnectionLostHandler
        {
            private readonly ConnectionManager _manager;
            private readonly TcpClient _tcpClient;

            public ConnectionLostRelay(ConnectionManager manager, TcpClient tcpClient)
            {
                _manager = manager;
                _tcpClient = tcpClient;
            }

            public void OnConnectionLost()
            {
                _manager.OnConnectionLost(_tcpClient);
            }
        }
    }
}
