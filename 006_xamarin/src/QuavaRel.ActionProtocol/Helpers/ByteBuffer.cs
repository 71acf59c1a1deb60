using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuavaRel.ActionProtocol.Exceptions;

namespace QuavaRel.ActionProtocol.Helpers
{
    /// <summary>
    /// Helper class for packets work , allows to read and write data from byte array
    /// </summary>
    public sealed class ByteBuffer
    {
        public const int Zero = 0;

        /// <summary>
        /// These are the upper bounds for the unsigned writers' range checks.
        /// </summary>
        public const int UInt16Max = 65535;

        public const long UInt32Max = 4294967295;

        public const int CharMax = 255;

        /// <summary>
        /// One list holds both written and readable bytes. Writes append at the end, reads advance
        /// ReadingPosition from the start, and nothing is removed after reading.
        /// </summary>
        private List<byte> _bytes = new List<byte>();

        public ByteBuffer()
        {
            ReadingPosition = Zero;
        }

        /// <summary>
        /// The array's bytes are copied in, and reading starts at index 0.
        /// </summary>
        public ByteBuffer(byte[] buf) : this()
        {
            _bytes.AddRange(buf);
        }

        /// <summary>
        /// Get current reading position
        /// </summary>
        public int ReadingPosition { get; private set; }

        /// <summary>
        /// Read bytes in the given byte order
        /// </summary>
        private byte[] ReadBytes(int fieldSize, ByteOrder order)
        {
            var ret = new byte[fieldSize];
            // Little-endian means the stored order is returned unchanged.
            if (ByteOrder.LittleEndian == order)
            {
                return ReadBytes(fieldSize);
            }

            // Checked before the loop so that a short buffer throws without consuming any byte.
            if (GetUnreadedBytes() < fieldSize)
            {
                throw new ParsingValuesException();
            }

            // Fills the result from its last index, reversing the stored order. Stored 0x12 0x34
            // becomes {0x34, 0x12}, which BitConverter on a little-endian host reads as 0x1234.
            for (int i = fieldSize - 1; i > -1; i--)
            {
                ret[i] = ReadByte();
            }
            return ret;
        }

        /// <summary>
        /// Write bytes in the given byte order
        /// </summary>
        private void WriteBytes(byte[] bytes, ByteOrder order)
        {
            if (ByteOrder.LittleEndian == order)
            {
                _bytes.AddRange(bytes);
                return;
            }

            // Mirrors the reversal in ReadBytes. On a little-endian host BitConverter gives 0x1234
            // as {0x34, 0x12}, which is stored here as 0x12 0x34.
            for (int i = bytes.Length - 1; i > -1; i--)
            {
                _bytes.Add(bytes[i]);
            }
        }

        /// <summary>
        /// Next signed byte from buffer
        /// </summary>
        public SByte ReadSByte()
        {
            if (GetUnreadedBytes() < 1)
            {
                throw new ParsingValuesException();
            }
            return (SByte)_bytes[ReadingPosition++];
        }

        /// <summary>
        /// Next unsigned byte from buffer
        /// </summary>
        public byte ReadByte()
        {
            if (GetUnreadedBytes() < 1)
            {
                throw new ParsingValuesException();
            }
            return _bytes[ReadingPosition++];
        }

        /// <summary>
        /// Next UTF-8 string from buffer
        /// </summary>
        public string ReadStringUTF()
        {
            // The string runs from ReadingPosition up to, but not including, the first zero byte.
            // GetStringLastByteNumber throws if no zero byte remains.
            int stringLength = GetStringLastByteNumber() - ReadingPosition;
            if (GetUnreadedBytes() < stringLength)
            {
                throw new ParsingValuesException();
            }
            if (stringLength < 0)
            {
                throw new ParsingValuesException();
            }
            var buf = new byte[stringLength];
            try
            {
                Array.Copy(_bytes.ToArray(), ReadingPosition, buf, Zero, stringLength);
            }
            catch (ArgumentException)
            {
                throw new ParsingValuesException();
            }
            ReadingPosition += stringLength;
            // Steps over the zero terminator. Bytes 'A' 'B' 0 read from position 0 give "AB" and
            // leave the position at 3.
            ReadingPosition++;
            try
            {
                return Encoding.UTF8.GetString(buf);
            }
            catch (ArgumentException)
            {
                throw;
            }
        }

        /// <summary>
        /// Next signed 16-bit integer from buffer
        /// </summary>
        public Int32 ReadInt16BigEndian()
        {
            // The value is sign-extended into Int32, so stored 0xFF 0xFE returns -2.
            return BitConverter.ToInt16(ReadBytes(2, ByteOrder.BigEndian), 0);
        }

        /// <summary>
        /// Next signed 32-bit integer from buffer
        /// </summary>
        public Int32 ReadInt32BigEndian()
        {
            return BitConverter.ToInt32(ReadBytes(4, ByteOrder.BigEndian), 0);
        }

        /// <summary>
        /// Next signed 64-bit integer from buffer
        /// </summary>
        public Int64 ReadInt64BigEndian()
        {
            return BitConverter.ToInt64(ReadBytes(8, ByteOrder.BigEndian), 0);
        }

        /// <summary>
        /// Next unsigned 16-bit integer from buffer
        /// </summary>
        public Int32 ReadUInt16BigEndian()
        {
            // The value is not sign-extended, so stored 0xFF 0xFE returns 65534.
            return BitConverter.ToUInt16(ReadBytes(2, ByteOrder.BigEndian), 0);
        }

        /// <summary>
        /// Next unsigned 32-bit integer from buffer
        /// </summary>
        public Int64 ReadUInt32BigEndian()
        {
            // Returned as Int64 so that the full range up to 4294967295 fits.
            return BitConverter.ToUInt32(ReadBytes(4, ByteOrder.BigEndian), 0);
        }

        /// <summary>
        /// Next unsigned 64-bit integer from buffer
        /// </summary>
        public UInt64 ReadUInt64BigEndian()
        {
            return BitConverter.ToUInt64(ReadBytes(8, ByteOrder.BigEndian), 0);
        }

        /// <summary>
        /// Next noninterpreted byte array from buffer
        /// </summary>
        public byte[] ReadBytes(int size)
        {
            // Checked before copying, so a short buffer throws ParsingValuesException and leaves
            // ReadingPosition unchanged.
            if (GetUnreadedBytes() < size)
            {
                throw new ParsingValuesException();
            }
            var ret = new byte[size];
            Array.Copy(_bytes.ToArray(), ReadingPosition, ret, 0, size);
            ReadingPosition += size;
            return ret;
        }

        /// <summary>
        /// Next Float from buffer
        /// </summary>
        public Single ReadFloatBigEndian()
        {
            return BitConverter.ToSingle(ReadBytes(4, ByteOrder.BigEndian), 0);
        }

        /// <summary>
        /// Next Double from buffer
        /// </summary>
        public Double ReadDoubleBigEndian()
        {
            // Each 4-byte half is reversed separately, and the halves keep their stored order.
            // This matches the layout WriteDoubleBigEndian produces, so the two round-trip.
            var intFirst = ReadBytes(4, ByteOrder.BigEndian);
            var intSecond = ReadBytes(4, ByteOrder.BigEndian);
            var result = new byte[8];
            intFirst.CopyTo(result, 0);
            intSecond.CopyTo(result, 4);
            return BitConverter.ToDouble(result, 0);
        }

        /// <summary>
        /// Write byte to buffer
        /// </summary>
        public void WriteByte(byte b)
        {
            try
            {
                _bytes.Add(b);
            }
            catch (OverflowException)
            {
                throw new Exception();
            }
        }

        /// <summary>
        /// Write byte to buffer
        /// </summary>
        public void WriteByte(int b)
        {
            // In an unchecked context the cast keeps only the low 8 bits, so 256 is written as 0
            // and -1 as 255.
            _bytes.Add((byte)b);
        }

        public void WriteSByte(sbyte b)
        {
            // Stored as its two's-complement byte. -1 becomes 0xFF, which ReadSByte turns back
            // into -1.
            _bytes.Add((byte)b);
        }

        /// <summary>
        /// Write byte array to buufer
        /// </summary>
        public void WriteByteArrayAsIs(byte[] arr)
        {
            _bytes.AddRange(arr);
        }

        /// <summary>
        /// Write string to buffer
        /// </summary>
        private void WriteStringAsIs(string str)
        {
            // Writes one byte per char, its low 8 bits, with no terminator.
            foreach (var chr in str)
            {
                _bytes.Add((byte)chr);
            }
        }

        /// <summary>
        /// Write string in UTF-8 format
        /// </summary>
        public void WriteStringUTF(string str)
        {
            // ReadStringUTF stops at this zero terminator. A string that contains '\0' therefore
            // reads back only up to that character.
            WriteByteArrayAsIs(Encoding.UTF8.GetBytes(str));
            WriteByte(Zero);
        }

        /// <summary>
        /// Write signed 16-bit integer
        /// </summary>
        public void WriteSInt16BigEndian(int x)
        {
            // Checked before the cast, which would otherwise truncate. For example, 40000 throws
            // here instead of being written as a different value.
            if ((x < -32768) || (x > 32767))
            {
                throw new ArgumentOutOfRangeException();
            }
            WriteBytes(BitConverter.GetBytes((short)x), ByteOrder.BigEndian);
        }

        /// <summary>
        /// Write signed 32-bit integer
        /// </summary>
        public void WriteSInt32BigEndian(int x)
        {
            if ((x < Int32.MinValue) || (x > Int32.MaxValue))
            {
                throw new ArgumentOutOfRangeException();
            }
            WriteBytes(BitConverter.GetBytes(x), ByteOrder.BigEndian);
        }

        /// <summary>
        /// Write signed 64-bit integer
        /// </summary>
        public void WriteSInt64BigEndian(long x)
        {
            if ((x < Int64.MinValue) || (x > Int64.MaxValue))
            {
                throw new ArgumentOutOfRangeException();
            }
            WriteBytes(BitConverter.GetBytes(x), ByteOrder.BigEndian);
        }

        /// <summary>
        /// Write unsigned 16-bit integer
        /// </summary>
        public void WriteUInt16BigEndian(int x)
        {
            // Checked before the cast so that values outside 0..65535 throw instead of wrapping.
            if ((x < 0) || (x > UInt16Max))
            {
                throw new ArgumentOutOfRangeException();
            }
            WriteBytes(BitConverter.GetBytes((ushort)x), ByteOrder.BigEndian);
        }

        /// <summary>
        /// Write unsigned 32-bit integer
        /// </summary>
        public void WriteUInt32BigEndian(long x)
        {
            // Takes a long so that the whole 0..4294967295 range can be passed.
            if ((x < 0) || (x > UInt32Max))
            {
                throw new ArgumentOutOfRangeException();
            }
            WriteBytes(BitConverter.GetBytes((uint)x), ByteOrder.BigEndian);
        }

        /// <summary>
        /// Write unsigned 64-bit integer
        /// </summary>
        public void WriteUInt64BigEndian(ulong x)
        {
            if ((x < 0) || (x > UInt64.MaxValue))
            {
                throw new ArgumentOutOfRangeException();
            }
            WriteBytes(BitConverter.GetBytes((ulong)x), ByteOrder.BigEndian);
        }

        /// <summary>
        /// Write float
        /// </summary>
        public void WriteFloatBigEndian(float x)
        {
            WriteBytes(BitConverter.GetBytes(x), ByteOrder.BigEndian);
        }

        /// <summary>
        /// Write double
        /// </summary>
        public void WriteDoubleBigEndian(double x)
        {
            // Swaps the two 4-byte halves of the little-endian bytes, and WriteBytes then reverses
            // all eight. For little-endian bytes b0..b7 the stored order is b3 b2 b1 b0 b7 b6 b5
            // b4, which ReadDoubleBigEndian restores to b0..b7.
            var byteDouble = BitConverter.GetBytes(x);
            var byteFloatReversed =
                new byte[]
                {
                    byteDouble[4],
                    byteDouble[5],
                    byteDouble[6],
                    byteDouble[7],
                    byteDouble[0],
                    byteDouble[1],
                    byteDouble[2],
                    byteDouble[3]
                };
            WriteBytes(byteFloatReversed, ByteOrder.BigEndian);
        }

        /// <summary>
        /// Transform buffer to byte array
        /// </summary>
        public byte[] ToByteArray()
        {
            return _bytes.ToArray();
        }

        /// <summary>
        /// Transform buffer to array with range from start to end
        /// </summary>
        public byte[] ToByteArrayRange(int start, int end)
        {
            // start may not lie before ReadingPosition. end is inclusive, so start 2 and end 4
            // give three bytes. ReadingPosition is not moved.
            if (start < ReadingPosition || end > _bytes.Count)
            {
                throw new ParsingValuesException();
            }

            var result = new byte[end - start + 1];
            for (int i = 0; i < end - start + 1; i++)
            {
                result[i] = _bytes[i + start];
            }

            return result.ToArray();
        }

        /// <summary>
        /// Returns the absolute index of the first zero byte at or after ReadingPosition without
        /// moving the position. Throws when the unread bytes contain no zero.
        /// </summary>
        private int GetStringLastByteNumber()
        {
            int unreadedBytes = GetUnreadedBytes();
            int i;
            for (i = 0; i < unreadedBytes; i++)
            {
                if (_bytes[i + ReadingPosition] == 0)
                {
                    return (i + ReadingPosition);
                }
            }
            throw new ParsingValuesException();
        }

        /// <summary>
        /// Every read checks this count before consuming bytes.
        /// </summary>
        public int GetUnreadedBytes()
        {
            return _bytes.Count - ReadingPosition;
        }

        /// <summary>
        /// Get length of buffer array
        /// </summary>
        public int Length => _bytes.Count;

        /// <summary>
        /// Skips number of bytes and shifts cursor
        /// </summary>
        public void SkipBytes(int numberOfBytes)
        {
            // The position is moved before the check. When this throws, ReadingPosition is already
            // past the end and GetUnreadedBytes returns a negative number.
            ReadingPosition += numberOfBytes;
            if (ReadingPosition > _bytes.Count)
            {
                throw new ParsingValuesException();
            }
        }

        /// <summary>
        /// LittleEndian keeps BitConverter's byte order as it is; BigEndian reverses it.
        /// </summary>
        public enum ByteOrder
        {
            LittleEndian,
            BigEndian
        }
    }
}
