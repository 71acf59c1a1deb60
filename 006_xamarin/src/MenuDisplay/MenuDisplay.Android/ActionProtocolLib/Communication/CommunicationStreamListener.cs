/*
 * Reads framed packets from a connected stream on a background task and hands their message
 * packets to an IMessageReceiver. Each frame starts with a header of ActionPacket.BaseLength
 * bytes. The header's fourth field, a big-endian 16-bit value, gives the whole frame length. The
 * rest of the frame is read, joined to the header and unmarshalled into an ActionPacket. Any
 * failed read, bad length or exception ends the loop, and the finally block asks the owning
 * ICommunicationStream to close the connection. SetTimeoutEnabled decides whether read timeouts
 * count as a lost connection.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;
using QuavaRel.ActionProtocol.BL;
using QuavaRel.ActionProtocol.BL.Interfaces;
using QuavaRel.ActionProtocol.Exceptions;
using QuavaRel.ActionProtocol.Helpers;
using QuavaRel.ActionProtocol.Protocol;

namespace QuavaRel.ActionProtocol.Communication
{
    internal class CommunicationStreamListener : ICommunicationStreamListener
    {
        #region right side constructor

        /// <summary>
        /// A null stream, receiver or communication stream throws NullReferenceException. Listening
        /// is switched on here, but nothing is read until Start.
        /// </summary>
        public CommunicationStreamListener(System.IO.Stream stream, IMessageReceiver publisher,
            ICommunicationStream communicationStream, ProtocolVersion protocolVersion)
        {
            if (stream == null || publisher == null || communicationStream == null)
            {
                throw new NullReferenceException();
            }
            _communicationStream = communicationStream;
            _protocolVersion = protocolVersion;
            _publisher = publisher;
            _stream = stream;
            IsListening = true;
        }

        #endregion

        #region implementation of the interface ICommunicationStreamListener

        /// <summary>
        /// Runs the read loop on a new task and returns immediately.
        /// </summary>
        public void Start()
        {
            new Task(Run).Start();
        }

        /// <summary>
        /// Only clears the flag. A read that is already blocked continues until it gets a byte or
        /// fails, and the loop checks the flag again before the next frame.
        /// </summary>
        public void Stop()
        {
            IsListening = false;
        }

        #endregion


        private void Run()
        {
            try
            {
                while (IsListening)
                {
                    byte[] headBuf = ReadByteArrayFromStream(ActionPacket.BaseLength, 0);
                    if (headBuf == null)
                    {
                        return;
                    }
                    ByteBuffer headBuf1 = new ByteBuffer(headBuf);
                    // The first two bytes and the following 16-bit field are skipped; only the
                    // length is used.
                    headBuf1.ReadByte();
                    headBuf1.ReadByte();
                    headBuf1.ReadUInt16BigEndian();
                    int length = headBuf1.ReadUInt16BigEndian();
                    // A length equal to the header size would mean an empty body and ends
                    // listening. A smaller length makes the next array size negative, which throws
                    // and ends the loop through the general catch.
                    if (length == ActionPacket.BaseLength)
                    {
                        //wrong length of packet
                        return;
                    }

                    // For example, a header length of 100 means 100 minus BaseLength more bytes
                    // are read.
                    byte[] temp = ReadByteArrayFromStream(length - ActionPacket.BaseLength, 0);
                    if (temp == null)
                    {
                        return;
                    }

                    // The body is written into a buffer built from the header, so the packet is
                    // unmarshalled from the whole frame.
                    ByteBuffer packetBuf = new ByteBuffer(headBuf);
                    packetBuf.WriteByteArrayAsIs(temp);
                    ActionPacket actionPacket = new ActionPacket(_protocolVersion);
                    actionPacket.UnmarshalByteBuffer(packetBuf);
                    _publisher.ProcessReceivedMessages(actionPacket.MessagePackets);
                }
            }
            catch (ParsingValuesException e)
            {
                ActionProtocolImpl.Log.Error("ParsingValuesException: "+e);
                return;
            }
            catch (UnexpectedControllerResponse e)
            {
                ActionProtocolImpl.Log.Error("UnexpectedControllerResponse: "+e);
                return;
            }
            catch (InternalProtocolException e)
            {
                ActionProtocolImpl.Log.Error("InternalProtocolException: " + e);
                return;
            }
            catch (Exception e)
            {
                ActionProtocolImpl.Log.Error("Exception: " + e);
                return;
            }
            finally
            {
                // Runs on every exit, including after a read that already closed the connection;
                // CloseTcpConnection returns early once Connected is false.
                _communicationStream.CloseTcpConnection(ExceptionStrings.UnexpectedControllerResponse);
            }
        }

        /// <summary>
        /// Reads exactly bytesToRead bytes one at a time. It closes the connection itself and
        /// returns null when the stream is disposed, at end of stream (ReadByte returns -1), or on
        /// an IO error that is not retried. A socket code of TIMEOUT_EX is retried only while
        /// _expectingResponse is false; BLOCKING_EX is always retried. A count of zero returns an
        /// empty array without reading.
        /// </summary>
        private byte[] ReadByteArrayFromStream(int bytesToRead, int attempt)
        {
            byte[] buffer = new byte[bytesToRead];
            int position = 0;
            int temp = -1;
            while (bytesToRead > 0)
            {
                try
                {
                    temp = _stream.ReadByte();
                }
                catch (ObjectDisposedException)
                {
                    _communicationStream.CloseTcpConnection(string.Empty);
                    return null;
                }
                catch (System.IO.IOException e)
                {
                    var socketException = e.InnerException as SocketException;
                    if (!_expectingResponse && socketException != null && (int)socketException.SocketErrorCode == TIMEOUT_EX)
                    {
                        continue;
                    }
                    if (socketException != null && (int)socketException.SocketErrorCode == BLOCKING_EX)
                    {
                        continue;
                    }
                    _communicationStream.CloseTcpConnection(ExceptionStrings.ConnectionWasLost);
                    return null;
                }
                if (temp < 0)
                {
                    _communicationStream.CloseTcpConnection(ExceptionStrings.ConnectionWasLost);
                    return null;
                }
                bytesToRead--;
                buffer[position] = Convert.ToByte(temp);
                position++;
            }
            return buffer;
        }

        private const int TIMEOUT_EX = 10060;
        private const int BLOCKING_EX = 10035;
        private int _isListening;
        /// <summary>
        /// Stored as an int and accessed through Interlocked, so a Stop from another thread is seen
        /// by the read loop.
        /// </summary>
        public bool IsListening 
        { 
            get 
            {
                return System.Threading.Interlocked.CompareExchange(ref _isListening, 0, 0) == 1; 
            }
            set
            {
                System.Threading.Interlocked.Exchange(ref _isListening, (value ? 1 : 0)); 
            } 
        }
        private readonly ProtocolVersion _protocolVersion;
        private IMessageReceiver _publisher;
        private System.IO.Stream _stream;
        private ICommunicationStream _communicationStream;
        /// <summary>
        /// True by default, so read timeouts close the connection until SetTimeoutEnabled(false) is
        /// called.
        /// </summary>
        private bool _expectingResponse = true;
        private object _lockExpectingResponse = new object();

        /// <summary>
        /// true makes a receive timeout end the connection; false keeps reading through timeouts.
        /// </summary>
        public void SetTimeoutEnabled(bool enabled)
        {
            lock (_lockExpectingResponse)
            {
                _expectingResponse = enabled;
            }
        }
    }
}
