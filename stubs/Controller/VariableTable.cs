// Stand-in for the controller's variable database (VARDB): an in-memory, seeded table of typed variables.
using System;
using System.Collections.Generic;
using System.Text;

namespace Controller
{
    /// <summary>One controller variable. Raw holds the value as the action protocol carries it.</summary>
    public sealed class Variable
    {
        public int Id;            // menu variable id
        public string Name;       // vardb name, e.g. "GenSpeed"
        public byte ValueType;    // WP4000 type code: 1 U8, 2 U16, 3 U32, 4 U64, 5 S8, 6 S16, 7 S32, 8 S64, 9 STR, 11 TIME, 13 F32, 14 F64
        public byte ScaleType;    // 0 none, 1 divide, 2 multiply, 3 ×10^v, 4 ÷10^v
        public uint ScaleValue;
        public sbyte Precision;
        public byte Unit;         // WP4000 unit code
        public bool Writable;
        public byte[] Raw;
        public long Timestamp;    // ms since 1980-01-01
    }

    public sealed class VariableTable
    {
        public static readonly DateTime Epoch1980 = new DateTime(1980, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private readonly Dictionary<string, Variable> _byName = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);
        private readonly object _lock = new object();

        public VariableTable()
        {
            Add("WindSpeed", 6, 4, 1, 1, 14, false, BigEndian(123, 2));              // 12.3 MPS
            Add("GenSpeed", 2, 1, 10, 1, 15, false, BigEndian(15234, 2));            // 1523.4 RPM
            Add("Power", 7, 0, 0, 0, 21, false, BigEndian(1450, 4));                 // 1450 kW
            Add("GridVoltage", 2, 0, 0, 0, 19, false, BigEndian(690, 2));            // 690 V
            Add("GridFrequency", 13, 0, 0, 2, 12, false, BigEndian(BitConverter.SingleToInt32Bits(50.02f), 4));
            Add("PitchAngle", 14, 0, 0, 2, 16, false, SwappedDouble(1.75));          // 1.75 °
            Add("NacelleTemp", 6, 1, 10, 1, 11, false, BigEndian(284, 2));           // 28.4 °C
            Add("PowerLimit", 2, 0, 0, 0, 21, true, BigEndian(2000, 2));             // 2000 kW, writable
            Add("CutInWind", 6, 4, 1, 1, 14, true, BigEndian(35, 2));                // 3.5 MPS, writable
            Add("SiteName", 9, 0, 0, 0, 0, true, Str("Caldaza Hill"));
            Add("TurbineName", 9, 0, 0, 0, 0, false, Str("WTG-07"));
            Add("ServiceTime", 11, 0, 0, 0, 0, false, BigEndian((long)(new DateTime(2026, 3, 1, 8, 30, 0, DateTimeKind.Utc) - Epoch1980).TotalMilliseconds, 8));
        }

        public event Action<Variable> Changed;

        private void Add(string name, byte valueType, byte scaleType, uint scaleValue, sbyte precision, byte unit, bool writable, byte[] raw)
        {
            _byName[name] = new Variable
            {
                Id = _byName.Count + 1, Name = name, ValueType = valueType, ScaleType = scaleType, ScaleValue = scaleValue,
                Precision = precision, Unit = unit, Writable = writable, Raw = raw, Timestamp = Now()
            };
        }

        public Variable Find(string name)
        {
            lock (_lock)
            {
                Variable v;
                return name != null && _byName.TryGetValue(name, out v) ? v : null;
            }
        }

        public IEnumerable<Variable> All()
        {
            lock (_lock)
            {
                return new List<Variable>(_byName.Values);
            }
        }

        /// <summary>Stores a new raw value; returns the controller's ack (0 OK, else a negative error code).</summary>
        public int Set(Variable v, byte[] raw)
        {
            if (!v.Writable)
            {
                return -181;  // Read/Write access is not granted
            }
            int size = RawSize(v.ValueType);
            if (size > 0 ? raw.Length != size : raw.Length == 0)
            {
                return -163;  // Wrong Length
            }
            lock (_lock)
            {
                v.Raw = raw;
                v.Timestamp = Now();
            }
            Changed?.Invoke(v);
            return 0;
        }

        public static int RawSize(byte valueType)
        {
            switch (valueType)
            {
                case 2: case 6: return 2;
                default: return 0;
            }
        }

        public static long Now() => (long)(DateTime.UtcNow - Epoch1980).TotalMilliseconds;

        public static byte[] BigEndian(long value, int size)
        {
            var bytes = new byte[size];
            for (int i = size - 1; i >= 0; i--, value >>= 8)
            {
                bytes[i] = (byte)value;
            }
            return bytes;
        }

        /// <summary>Double as two big-endian 32-bit words, low word first.</summary>
        public static byte[] SwappedDouble(double value)
        {
            long bits = BitConverter.DoubleToInt64Bits(value);
            var result = new byte[8];
            Array.Copy(BigEndian(bits & 0xffffffffL, 4), 0, result, 0, 4);
            Array.Copy(BigEndian((bits >> 32) & 0xffffffffL, 4), 0, result, 4, 4);
            return result;
        }

        public static byte[] Str(string s)
        {
            var bytes = Encoding.UTF8.GetBytes(s);
            Array.Resize(ref bytes, bytes.Length + 1);
            return bytes;
        }
    }
}
