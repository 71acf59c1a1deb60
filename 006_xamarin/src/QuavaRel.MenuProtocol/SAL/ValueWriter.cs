namespace QuavaRel.MenuProtocol.SAL
{
    using System;
    using System.IO;

    /// <summary>
    /// writer of messages
    /// </summary>
    internal class ValueWriter : IValueWriter
    {
        /// <summary>
        /// byte writer
        /// </summary>
        private Stream _stream;

        /// <summary>
        /// binary writer
        /// </summary>
        private BinaryWriter _binaryWriter;

        /// <summary>
        /// handler of errors in connection
        /// </summary>
        private readonly IConnectionLostHandler _connectionLostHandler;

        /// <summary>
        /// init
        /// </summary>
        /// <param name="connectionLostHandler">handler of connection</param>
        /// <exception cref="NullReferenceException">handler can not be null</exception>
        public ValueWriter(IConnectionLostHandler connectionLostHandler)
        {
            // Required because every write error is reported to it.
            if (connectionLostHandler == null)
            {
                throw new NullReferenceException();
            }

            _connectionLostHandler = connectionLostHandler;
        }

        /// <summary>
        /// set stream
        /// </summary>
        /// <param name="stream">stream</param>
        public void SetStream(Stream stream)
        {
            // A null stream detaches the writer; later writes are dropped without error.
            if (stream == null)
            {
                _stream = null;
                _binaryWriter = null;
                return;
            }

            _stream = stream;
            _binaryWriter = new BinaryWriter(stream);
        }

        /// <summary>
        /// write byte to stream
        /// </summary>
        /// <param name="byteToWrite">byte</param>
        private void WriteByteToStream(byte byteToWrite)
        {
            try
            {
                // Errors are handled per byte, so the remaining bytes of the same value are still
                // attempted.
                _stream.WriteByte(byteToWrite);
            }
            catch (IOException)
            {
                _connectionLostHandler.OnConnectionLost();
            }
            catch (NullReferenceException)
            {
            }
        }

        /// <summary>
        /// write unsigned bytes to stream
        /// </summary>
        /// <param name="x">unsigned bytes</param>
        public void WriteBytes(byte[] x)
        {
            // A null array throws NullReferenceException here, outside the per-byte handling.
            foreach (var ax in x)
            {
                WriteByteToStream(ax);
            }
        }

        /// <summary>
        /// write unsigned 8-bit integer to stream
        /// </summary>
        /// <param name="x">8-bit integer to write</param>
        public void WriteUInt8(int x)
        {
            WriteByteToStream((byte)x);
        }

        /// <summary>
        /// write unsigned 16-bit integer to stream
        /// </summary>
        /// <param name="x">16-bit integer to write</param>
        public void WriteUInt16(int x)
        {
            // Big-endian: 258 is written as 0x01 0x02. The cast keeps the low 16 bits, so 65538 is
            // written as 0x00 0x02.
            var data = BitConverter.GetBytes((ushort)x);
            Array.Reverse(data);
            WriteBytes(data);
        }

        /// <summary>
        /// write unsigned 32-bit integer to stream
        /// </summary>
        /// <param name="x">32-bit integer to write</param>
        public void WriteUInt32(long x)
        {
            var data = BitConverter.GetBytes((uint)x);
            Array.Reverse(data);
            WriteBytes(data);
        }


        /// <summary>
        /// write unsigned 64-bit integer to stream
        /// </summary>
        /// <param name="x">64-bit integer to write</param>
        public void WriteUInt64(ulong x)
        {
            var data = BitConverter.GetBytes(x);
            Array.Reverse(data);
            WriteBytes(data);
        }

        /// <summary>
        /// write signed 8-bit integer to stream
        /// </summary>
        /// <param name="x">8-bit integer to write</param>
        public void WriteSInt8(int x)
        {
            try
            {
                _binaryWriter.Write((sbyte)x);
            }
            catch (IOException)
            {
                _connectionLostHandler.OnConnectionLost();
            }
            catch (NullReferenceException)
            {

            }
        }

        /// <summary>
        /// write signed 16-bit integer to stream
        /// </summary>
        /// <param name="x">16-bit integer to write</param>
        public void WriteSInt16(int x)
        {
            var data = BitConverter.GetBytes((short)x);
            Array.Reverse(data);
            WriteBytes(data);
        }

        /// <summary>
        /// write signed 32-bit integer to stream
        /// </summary>
        /// <param name="x">32-bit integer to write</param>
        public void WriteSInt32(int x)
        {
            var data = BitConverter.GetBytes(x);
            Array.Reverse(data);
            WriteBytes(data);
        }

        /// <summary>
        /// write signed 64-bit integer to stream
        /// </summary>
        /// <param name="x">64-bit integer to write</param>
        public void WriteSInt64(long x)
        {
            var data = BitConverter.GetBytes(x);
            Array.Reverse(data);
            WriteBytes(data);
        }

        /// <summary>
        /// write 32-bit Float-point number to stream
        /// </summary>
        /// <param name="x">32-bit Float-point number to write</param>
        public void WriteFloat32(float x)
        {

            // The float's raw bits go out as a big-endian 32-bit integer, the layout ReadFloat32
            // expects.
            Int32 intBits = BitConverter.ToInt32(BitConverter.GetBytes(x), 0);
            WriteSInt32(intBits);

        }

        /// <summary>
        /// write 64-bit double number to stream
        /// </summary>
        /// <param name="x">64-bit double number to write</param>
        public void WriteDouble64(double x)
        {
            var bits = BitConverter.DoubleToInt64Bits(x);
            // Swaps the halves, then writes most significant byte first. Example: bits
            // 0x1122334455667788 go out as 55 66 77 88 11 22 33 44, which ReadDouble64 reverses.
            bits = ((bits & 0xffffffffL) << 32) | ((bits >> 32) & 0xffffffffL);

            WriteByteToStream((byte)(0xffL & (bits >> 56)));
            WriteByteToStream((byte)(0xffL & (bits >> 48)));
            WriteByteToStream((byte)(0xffL & (bits >> 40)));
            WriteByteToStream((byte)(0xffL & (bits >> 32)));
            WriteByteToStream((byte)(0xffL & (bits >> 24)));
            WriteByteToStream((byte)(0xffL & (bits >> 16)));
            WriteByteToStream((byte)(0xffL & (bits >> 8)));
            WriteByteToStream((byte)(0xffL & (bits >> 0)));
        }

        /// <summary>
        /// write string to stream
        /// </summary>
        /// <param name="x">string, that must be writen</param>
        public void WriteString(string x)
        {
            try
            {
                // A zero byte, then BinaryWriter's 7-bit length and UTF-8 body. Under 128 body
                // bytes this matches the 2-byte length ReadString expects: "abc" becomes 00 03 61
                // 62 63.
                _binaryWriter.Write((byte)0);
                _binaryWriter.Write((string)x);
            }
            catch (IOException)
            {
                _connectionLostHandler.OnConnectionLost();
            }
            catch (NullReferenceException)
            {

            }
        }

        /// <summary>
        /// write char to stream
        /// </summary>
        /// <param name="x">char, that must be writen</param>
        public void WriteChar(char x)
        {
            try
            {
                // BinaryWriter encodes the char as UTF-8, taking 1 to 3 bytes.
                _binaryWriter.Write(x);
            }
            catch (IOException)
            {
                _connectionLostHandler.OnConnectionLost();
            }
            catch (NullReferenceException)
            {

            }
        }

        /// <summary>
        /// write date to stream
        /// </summary>
        /// <param name="x">date, that must be writen</param>
        public void WriteDate(string x)
        {
            // Dates are sent in the same string format as WriteString.
            WriteString(x);
        }

        /// <summary>
        /// write sangle to stream
        /// </summary>
        /// <param name="x">sangle, that must be writen</param>
        public void WriteSangle(int x)
        {
            WriteSInt32(x);
        }

        /// <summary>
        /// flush stream
        /// </summary>
        public void Flush()
        {
            try
            {
                // Flush errors are reported as a lost connection; a detached stream is ignored.
                _stream.Flush();
            }
            catch (NullReferenceException)
            {

            }
            catch (IOException)
            {
                _connectionLostHandler.OnConnectionLost();
            }
        }
    }
}
