/*
 * Owns the TCP connection to a controller. Connect resolves the host, waits up to
 * ConnectionTimeout seconds for the socket, then starts a CommunicationStreamListener on the
 * network stream and opens the BinaryWriter that WriteBytes uses. It returns null on success or an
 * error text otherwise. Write failures, the listener and explicit closes all go through
 * CloseTcpConnection, which under _lockObject reports the loss to the IInternalConnectionCallback
 * once and releases the client. The _connecting flag lets a close during the connect wait cancel
 * the attempt.
 */
using QuavaRel.ActionProtocol.BL;
using QuavaRel.ActionProtocol.BL.Interfaces;
using QuavaRel.ActionProtocol.Callback;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using QuavaRel.ActionProtocol.Exceptions;
using QuavaRel.ActionProtocol.Protocol;

namespace QuavaRel.ActionProtocol.Communication
{
    internal class ControllerCommunicationStream : ICommunicationStream, IByteWriter
    {
        public const int ConnectionTimeout = 10;

        public ControllerCommunicationStream()
        {
            Connected = false;
        }

        public bool Connected { get; private set; }

        /// <summary>
        /// The lock is released while waiting for the socket, so CloseTcpConnection can run
        /// meanwhile. It clears _connecting, and Connect then throws TaskCanceledException instead
        /// of returning. Errors from resolving or starting the connect are returned as text after
        /// the client is closed.
        /// </summary>
        public string Connect(string ip, int port, IMessageReceiver receiver, IInternalConnectionCallback connectionCallback, ProtocolVersion protocolVersion, bool isIPv6 = false)
        {
            IAsyncResult result = null;
            lock (_lockObject)
            {
                _protocolVersion = protocolVersion;
                _connecting = true;
                _connectionCallback = connectionCallback;
                Connected = false;

                _tcpClient = new TcpClient(isIPv6 ? System.Net.Sockets.AddressFamily.InterNetworkV6 : System.Net.Sockets.AddressFamily.InterNetwork);

                try
                {
                    IPAddress[] adresses = null;
                    // For IPv6 only the IPv6 addresses of the resolved host are kept. If none
                    // remain, or the request is IPv4, all addresses from GetHostAddresses are
                    // tried.
                    if (isIPv6)
                    {
                        adresses = System.Net.Dns.Resolve(ip).AddressList.Where(el => el.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6).ToArray();
                    }
                    if (adresses == null || adresses.Length == 0)
                    {
                        adresses = Dns.GetHostAddresses(ip);
                    }
                    result = _tcpClient.BeginConnect(adresses, port, ConnectCallback, null);
                }
                catch (SocketException e)
                {
                    _tcpClient.Close();
                    return e.Message;
                }
                catch (ObjectDisposedException)
                {
                    _tcpClient.Close();
                    return ErrorMessage;
                }
                catch (NullReferenceException)
                {
                    _tcpClient.Close();
                    return ErrorMessage;
                }
            }

            // Waits outside the lock for at most ConnectionTimeout seconds, 10.
            var success = result != null && result.AsyncWaitHandle.WaitOne((TimeSpan.FromSeconds(ConnectionTimeout)), true);

            lock (_lockObject)
            {
                if (!_connecting)
                {
                    throw new TaskCanceledException();
                }

                if (!success)
                {
                    _tcpClient.Close();
                    return "Timeout";
                }

                try
                {
                    _tcpClient.EndConnect(result);
                }
                catch (SocketException)
                {
                    return ErrorMessage;
                }
                catch (ObjectDisposedException)
                {
                    return ErrorMessage;
                }
                
                if (!_tcpClient.Connected)
                {
                    _tcpClient.Close();
                    return ErrorMessage;
                }
                // Send and receive give up after 5000 ms. A receive timeout reaches the listener
                // as an IOException, which it handles according to its SetTimeoutEnabled setting.
                _tcpClient.SendTimeout = 5000;
                _tcpClient.ReceiveTimeout = 5000;

                // Connected must be true before the listener starts, because CloseTcpConnection
                // ignores every call while it is false.
                Connected = true;
                communicationStreamListener = new CommunicationStreamListener(_tcpClient.GetStream(), receiver, this, _protocolVersion);
                communicationStreamListener.Start();
                _outputStream = new BinaryWriter(_tcpClient.GetStream());
                return null;
            }
        }

        /// <summary>
        /// Completion is observed through AsyncWaitHandle in Connect, so this callback does
        /// nothing.
        /// </summary>
        public void ConnectCallback(IAsyncResult result)
        {
        }

        /// <summary>
        /// Null arrays and writes made while not connected are dropped silently. Any exception from
        /// the write closes the connection. Only IOException passes the ConnectionWasLost message;
        /// the others pass an empty one.
        /// </summary>
        public void WriteBytes(byte[] byteArray)
        {
            if (byteArray == null)
            {
                return;
            }
            if (Connected)
            {
                try
                {
                    _outputStream.Write(byteArray);
                    CheckConnection();
                }
                catch (NullReferenceException)
                {
                    CloseTcpConnection(string.Empty);
                    return;
                }
                catch (System.IO.IOException)
                {
                    CloseTcpConnection(ExceptionStrings.ConnectionWasLost);
                    return;
                }
                catch (ObjectDisposedException)
                {
                    CloseTcpConnection(string.Empty);
                    return;
                }
                catch (Exception)
                {
                    CloseTcpConnection(string.Empty);
                    return;
                }
            }
        }

        /// <summary>
        /// Marks the close as unexpected, so ActionProtocolImpl.ConnectionLost notifies the user's
        /// connection callback when no login is in progress.
        /// </summary>
        public void CloseTcpConnection(string message)
        {
            CloseTcpConnection(message, true);
        }

        /// <summary>
        /// _connecting is cleared even when not connected, so a close during Connect's wait cancels
        /// it. Connected is set false before the callback runs, so a nested close from inside the
        /// callback returns at once. The callback runs while _lockObject is held.
        /// </summary>
        public void CloseTcpConnection(string message, bool unexpected)
        {
            lock (_lockObject)
            {
                _connecting = false;
                if (!Connected)
                {
                    return;
                }
                communicationStreamListener.Stop();
                Connected = false;
                _connectionCallback.ConnectionLost(message, unexpected);
                if (_tcpClient != null)
                {
                    _tcpClient.Close();
                }

                _outputStream = null;
                _tcpClient = null;
            }
        }

        /// <summary>
        /// Ignored until a first successful Connect has created a listener; after that it goes to
        /// the most recent listener.
        /// </summary>
        public void SetTimeoutEnabled(bool enabled)
        {
            if (communicationStreamListener == null)
            {
                return;
            }
            communicationStreamListener.SetTimeoutEnabled(enabled);
        }

        private void CheckConnection()
        {
        }

        /// <summary>
        /// Returned for failures that have no socket message to report.
        /// </summary>
        private string ErrorMessage = "Can not connect to server";
        private TcpClient _tcpClient;
        private BinaryWriter _outputStream;
        private CommunicationStreamListener communicationStreamListener;
        private IInternalConnectionCallback _connectionCallback;
        private object _lockObject = new object();
        private bool _connecting;
        private ProtocolVersion _protocolVersion;
    }
}
