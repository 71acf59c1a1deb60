namespace QuavaRel.MenuProtocol.SAL
{
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// reader of messages
    /// </summary>
    internal class ValueReader : IValueReader
    {
        /// <summary>
        /// byte order
        /// </summary>
        public enum ByteOrder
        {
            /// <summary>
            /// little-endian byte order
            /// </summary>
            LittleEndian,

            /// <summary>
            /// big-endian byte order
            /// </summary>
            BigEndian
        }
        
        /// <summary>
        /// byte reader
        /// </summary>
        private Stream _stream;

        /// <summary>
        /// binary reader
        /// </summary>
        private BinaryReader _binaryReader;

        /// <summary>
        /// handler of connection
        /// </summary>
        private readonly IConnectionLostHandler _connectionLostHandler;

        /// <summary>
        /// init
        /// </summary>
        /// <param name="connectionLostHandler">handler of connection</param>
        /// <exception cref="NullReferenceException">handler can not be null</exception>
        public ValueReader(IConnectionLostHandler connectionLostHandler)
        {
            // Rejected up front because every read failure path calls this handler.
            if (connectionLostHandler==null)
            {
                throw new NullReferenceException();
            }

            _connectionLostHandler = connectionLostHandler;
        }

        /// <summary>
        /// set a stream as data source
        /// </summary>
        /// <param name="stream">data source</param>
        public void SetStream(Stream stream)
        {
            // A null stream detaches the reader. Later byte reads report a lost connection and
            // yield 0.
            if (stream == null)
            {
                _stream = null;
                _binaryReader = null;
                return;
            }

            _stream = stream;
            _binaryReader = new BinaryReader(stream);
        }

        /// <summary>
        /// read bytes from stream
        /// </summary>
        /// <param name="fieldSize">the size of array, that will be returning</param>
        /// <returns>array of bytes</returns>
        public byte[] ReadBytes(int fieldSize)
        {
            return ReadByteArrayFromStream(fieldSize);
        }

        /// <summary>
        /// read unsigned 8-bit integer from stream
        /// </summary>
        /// <returns>8-bit integer</returns>
        public int ReadUInt8()
        {
            return ReadByteFromStream();
        }

        /// <summary>
        /// read unsigned 16-bit integer from stream
        /// </summary>
        /// <returns>16-bit integer</returns>
        public int ReadUInt16()
        {
            // Big-endian on the wire: the bytes are reversed for BitConverter on a little-endian
            // host. Example: 0x01 0x02 gives 258.
            return BitConverter.ToUInt16(ReadBytes(2, ByteOrder.BigEndian), 0);
        }

        /// <summary>
        /// read unsigned 32-bit integer from stream
        /// </summary>
        /// <returns>32-bit integer</returns>
        public long ReadUInt32()
        {
            return BitConverter.ToUInt32(ReadBytes(4, ByteOrder.BigEndian), 0);
        }

        /// <summary>
        /// read unsigned 64-bit integer from stream
        /// </summary>
        /// <returns>64-bit integer</returns>
        public ulong ReadUInt64()
        {
            return BitConverter.ToUInt64(ReadBytes(8, ByteOrder.BigEndian), 0);
        }

        /// <summary>
        /// read signed 8-bit integer from stream
        /// </summary>
        /// <returns>8-bit integer</returns>
        public int ReadSInt8()
        {
            var value = ReadByteFromStream();
            if (value > 127)
            {
                // Two's complement: 200 gives -56 and 255 gives -1.
                return value - (255) - 1;
            }

            return value;
        }

        /// <summary>
        /// read signed 16-bit integer from stream
        /// </summary>
        /// <returns>16-bit integer</returns>
        public int ReadSInt16()
        {
            return BitConverter.ToInt16(ReadBytes(2, ByteOrder.BigEndian), 0);
        }

        /// <summary>
        /// read signed 32-bit integer from stream
        /// </summary>
        /// <returns>32-bit integer</returns>
        public int ReadSInt32()
        {
            return BitConverter.ToInt32(ReadBytes(4, ByteOrder.BigEndian), 0);
        }

        /// <summary>
        /// read signed 64-bit integer from stream
        /// </summary>
        /// <returns>64-bit integer</returns>
        public long ReadSInt64()
        {
            return BitConverter.ToInt64(ReadBytes(8, ByteOrder.BigEndian), 0);
        }

        /// <summary>
        /// read 32-bit Float-point number from stream
        /// </summary>
        /// <returns>32-bit Float-point number</returns>
        public double ReadFloat32()
        {
            return BitConverter.ToSingle(ReadBytes(4, ByteOrder.BigEndian), 0);
        }

        /// <summary>
        /// read 64-bit double number from stream
        /// </summary>
        /// <returns>64-bit double number</returns>
        public double ReadDouble64()
        {
            byte[] doubleBytes = ReadBytes(8);
            // The two 4-byte halves are swapped on the wire, each big-endian. Bytes 4..7 form the
            // high word and bytes 0..3 the low word, matching WriteDouble64.
            return BitConverter.Int64BitsToDouble(((long)doubleBytes[4] << 56)
               + ((long)(doubleBytes[5] & 255) << 48)
               + ((long)(doubleBytes[6] & 255) << 40)
               + ((long)(doubleBytes[7] & 255) << 32)
               + ((long)(doubleBytes[0] & 255) << 24)
               + ((doubleBytes[1] & 255) << 16)
               + ((doubleBytes[2] & 255) << 8)
               + ((doubleBytes[3] & 255) << 0));
        }

        /// <summary>
        /// read string from stream
        /// </summary>
        /// <returns>string wroted in stream</returns>
        public string ReadString()
        {
            var lenght1 = ReadUInt8();
            var lenght2 = ReadUInt8();
            string result = null;
            
            try
            {
                // 2-byte big-endian length prefix. Example: 0x01 0x02 means 258 bytes; 0 gives an
                // empty string.
                var lenghth = (lenght1 << 8) | (lenght2 << 0);
                var buffer = new byte[lenghth];

                for (int i = 0; i < lenghth; i++)
                {
                    // The body goes through _binaryReader and the prefix through _stream, both
                    // over the same stream. End of stream here ends in the IOException branch.
                    buffer[i] = _binaryReader.ReadByte();
                }

                result = Encoding.UTF8.GetString(buffer);
            }
            catch (NullReferenceException)
            {
            }
            catch (IOException)
            {
                _connectionLostHandler.OnConnectionLost();
            }

            // Null when the body could not be read.
            return result;
        }

        /// <summary>
        /// read single character from stream
        /// </summary>
        /// <returns>char</returns>
        public char ReadChar()
        {
            // A single byte, so only code points 0 to 255.
            return (char)ReadByteFromStream();
        }

        /// <summary>
        /// read date from stream
        /// </summary>
        /// <returns>date</returns>
        public string ReadDate()
        {
            // Returns the 8-byte big-endian value as decimal text.
            var value = ReadUInt64();
            return value.ToString();
        }

        /// <summary>
        /// read a sangle for varios usages
        /// </summary>
        /// <returns>sangle</returns>
        public int ReadSangle()
        {
            return ReadSInt32();
        }

        /// <summary>
        /// read array of bytes from stream
        /// </summary>
        /// <param name="bytesToRead">array size</param>
        /// <returns>array of byte</returns>
        private byte[] ReadByteArrayFromStream(int bytesToRead)
        {
            var buffer = new byte[bytesToRead];
            var p = 0;
            var red = -1;

            // Always returns exactly the requested size. Failed reads yield 0, so the array is
            // padded with zeros rather than short. A count of 0 gives an empty array.
            while (bytesToRead > 0)
            {
                red = ReadByteFromStream();
                bytesToRead--;
                buffer[p] = (byte)red;
                p++;
            }

            return buffer;
        }

        /// <summary>
        /// read a single byte from strean
        /// </summary>
        /// <returns>byte</returns>
        private byte ReadByteFromStream()
        {
            var red = -1;

            while (red < 0)
            {
                try
                {
                    red = _stream.ReadByte();
                    // -1 means end of stream. The loss is reported and 0 returned, so callers
                    // never get an exception from here.
                    if (red < 0)
                    {
                        _connectionLostHandler.OnConnectionLost();
                        return 0;
                    }
                }
                catch (ObjectDisposedException ex)
                {
                    AppletLogWriter.Error(ex);
                    _connectionLostHandler.OnConnectionLost();
                    return 0;
                }
                catch (IOException ex)
                {
                    AppletLogWriter.Error(ex);
                    _connectionLostHandler.OnConnectionLost();
                    return 0;
                }
                catch (NullReferenceException ex)
                {
                    AppletLogWriter.Error(ex);
                    _connectionLostHandler.OnConnectionLost();
                    return 0;
                }
            }

            return (byte)red;
        }

        /// <summary>
        /// read lot of bytes from stream
        /// </summary>
        /// <param name="fieldSize">count of bytes, that must be readed</param>
        /// <param name="order">byte order</param>
        /// <returns>array of bytes wrote on stream</returns>
        /// <exception cref="Exception">count must be greater than zero</exception>
        private byte[] ReadBytes(int fieldSize, ByteOrder order)
        {
            byte[] data;

            // Zero or negative sizes are rejected.
            if (fieldSize <= 0)
            {
                throw new Exception();
            }

            if (order == ByteOrder.LittleEndian)
            {
                return ReadByteArrayFromStream(fieldSize);
            }
            data = ReadByteArrayFromStream(fieldSize);

            // Converts big-endian wire order to the order BitConverter expects on a little-endian
            // host.
            Array.Reverse(data);
            return data;
        }

        /// <summary>
        /// read boolean from stream
        /// </summary>
        /// <returns>boolean</returns>
        public bool ReadBoolean()
        {
            var result = false;

            try
            {
                // Reads one byte, where any nonzero value is true. On failure the result is false.
                result = _binaryReader.ReadBoolean();
            }
            catch (NullReferenceException)
            {
            }
            catch (IOException)
            {
                _connectionLostHandler.OnConnectionLost();
            }

            return result;
        }
    }
}
