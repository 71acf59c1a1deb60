// Stand-in helper for the controller: big-endian reading and writing of protocol fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Controller
{
    internal sealed class FrameReader
    {
        private readonly byte[] _data;
        public int Position;

        public FrameReader(byte[] data, int position)
        {
            _data = data;
            Position = position;
        }

        public bool AtEnd => Position >= _data.Length;

        public byte U8() => Position < _data.Length ? _data[Position++] : throw new EndOfStreamException();

        public int U16() => (U8() << 8) | U8();

        public long Int(int size)
        {
            long v = 0;
            for (int i = 0; i < size; i++)
            {
                v = (v << 8) | U8();
            }
            return v;
        }

        public byte[] Bytes(int n)
        {
            if (Position + n > _data.Length)
            {
                throw new EndOfStreamException();
            }
            var b = new byte[n];
            Array.Copy(_data, Position, b, 0, n);
            Position += n;
            return b;
        }

        /// <summary>UTF-8 string ended by NUL.</summary>
        public string CString()
        {
            int end = Array.IndexOf(_data, (byte)0, Position);
            if (end < 0)
            {
                throw new EndOfStreamException();
            }
            string s = Encoding.UTF8.GetString(_data, Position, end - Position);
            Position = end + 1;
            return s;
        }
    }

    internal sealed class FrameWriter
    {
        private readonly List<byte> _bytes = new List<byte>();

        public int Length => _bytes.Count;

        public FrameWriter U8(int v) { _bytes.Add((byte)v); return this; }

        public FrameWriter Int(long v, int size) { _bytes.AddRange(VariableTable.BigEndian(v, size)); return this; }

        public FrameWriter U16(int v) => Int(v, 2);

        public FrameWriter Bytes(byte[] b) { _bytes.AddRange(b); return this; }

        public FrameWriter CString(string s) => Bytes(VariableTable.Str(s));

        /// <summary>Menu protocol string: u16 length + UTF-8.</summary>
        public FrameWriter LString(string s)
        {
            var b = Encoding.UTF8.GetBytes(s);
            return U16(b.Length).Bytes(b);
        }

        public byte[] ToArray() => _bytes.ToArray();
    }
}
