// Stand-in for the controller's ActionProtocol server (TCP 8081): frames [u8 version][u8 count][u16 0][u16 total],
// messages [u16 id][u16 type][u16 length]; one reply per request message with the same id.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace Controller
{
    internal sealed class ActionSession : IDisposable
    {
        private const int HeaderLength = 6;
        private const int LoginRequest = 1, LoginChallenge = 2, ChallengeResponse = 3, RequestResponse = 5, GetDataRequest = 6,
            DataResponse = 7, SetDataRequest = 15, SetDataResponse = 16, PlainLoginRequest = 17, OptListRequest = 18, OptListResponse = 19;
        private const int ListPageSize = 8;

        private readonly ControllerServer _server;
        private readonly TcpClient _client;
        private readonly NetworkStream _stream;
        private bool _loggedIn;
        private string _challengeUser;
        private byte[] _challenge;

        public ActionSession(ControllerServer server, TcpClient client)
        {
            _server = server;
            _client = client;
            _stream = client.GetStream();
            new Thread(Run) { IsBackground = true }.Start();
        }

        private void Run()
        {
            try
            {
                while (true)
                {
                    byte[] header = ReadExactly(HeaderLength);
                    int total = (header[4] << 8) | header[5];
                    byte[] frame = new byte[total];
                    Array.Copy(header, frame, HeaderLength);
                    Array.Copy(ReadExactly(total - HeaderLength), 0, frame, HeaderLength, total - HeaderLength);

                    var replies = new List<byte[]>();
                    var reader = new FrameReader(frame, HeaderLength);
                    while (!reader.AtEnd)
                    {
                        int id = reader.U16();
                        int type = reader.U16();
                        reader.U16(); // length: the client's is not reliable, the payload is parsed by content
                        replies.Add(Handle(id, type, reader));
                    }
                    Send(header[0], replies);
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is EndOfStreamException || e is InvalidOperationException)
            {
            }
            finally
            {
                Dispose();
            }
        }

        private byte[] Handle(int id, int type, FrameReader r)
        {
            switch (type)
            {
                case PlainLoginRequest:
                    {
                        string name = r.CString(), password = r.CString();
                        _loggedIn = name == ControllerServer.User && password == ControllerServer.Password;
                        return _loggedIn ? Ack(id) : Nack(id, 13, "WRONG USER OR PASSWORD");
                    }
                case LoginRequest:
                    {
                        _challengeUser = r.CString();
                        r.CString();  // manufacturer
                        r.Int(4);     // HASP serial
                        _challenge = RandomNumberGenerator.GetBytes(16);
                        return Message(id, LoginChallenge, new FrameWriter().Bytes(_challenge));
                    }
                case ChallengeResponse:
                    {
                        byte[] md5 = r.Bytes(16);
                        if (_challenge == null || _challengeUser != ControllerServer.User)
                        {
                            return Nack(id, 12, "UNKNOWN USER");
                        }
                        string hex = string.Concat(_challenge.Select(b => b.ToString("X2")));
                        byte[] expected = MD5.HashData(Encoding.ASCII.GetBytes(hex + ControllerServer.Password));
                        _challenge = null;
                        _loggedIn = expected.SequenceEqual(md5);
                        return _loggedIn ? Ack(id) : Nack(id, 13, "WRONG PASSWORD");
                    }
                case GetDataRequest:
                    {
                        string ns = r.CString();
                        r.U8();
                        r.U8();
                        if (!_loggedIn)
                        {
                            return Nack(id, 13, "NOT LOGGED IN");
                        }
                        if (!ns.StartsWith("VARDB.", StringComparison.Ordinal) || ns.Length == 6)
                        {
                            return Nack(id, 1, "VARNAME FORMAT");
                        }
                        Variable v = _server.Variables.Find(ns.Substring(6));
                        if (v == null)
                        {
                            return Nack(id, 8, "NO DATA FOR NAME");
                        }
                        var body = new FrameWriter().CString(ns).U8(1);
                        WriteObject(body, v);
                        return Message(id, DataResponse, body);
                    }
                case SetDataRequest:
                    {
                        string ns = r.CString();
                        int count = r.U8();
                        var body = new FrameWriter().CString(ns).U8(count);
                        for (int i = 0; i < count; i++)
                        {
                            r.U16();                      // object id
                            string name = r.CString();
                            r.U8();                       // object type
                            r.U8(); r.Int(4); r.U8(); r.U8(); // scale type, scale value, precision, unit
                            byte valueType = r.U8();
                            byte[] raw = r.Bytes(r.U16());
                            r.Int(8);                     // timestamp
                            Variable v = _server.Variables.Find(name)
                                ?? (ns.StartsWith("VARDB.", StringComparison.Ordinal) ? _server.Variables.Find(ns.Substring(6)) : null);
                            int ack = !_loggedIn ? -181 : v == null ? -167 : v.ValueType != valueType ? -166 : _server.Variables.Set(v, raw);
                            body.CString(name).Int(ack, 4);
                        }
                        return Message(id, SetDataResponse, body);
                    }
                case OptListRequest:
                    {
                        string ns = r.CString(), filter = r.CString();
                        string after = null;
                        if (r.U8() == 1)
                        {
                            r.U8();  // the last item received: u8 type, u16 length, data, i64 timestamp
                            after = Encoding.UTF8.GetString(r.Bytes(r.U16())).TrimEnd('\0');
                            r.Int(8);
                        }
                        if (!_loggedIn)
                        {
                            return Nack(id, 13, "NOT LOGGED IN");
                        }
                        var names = _server.Variables.All().Select(v => v.Name)
                            .Where(n => n.StartsWith(filter, StringComparison.OrdinalIgnoreCase)).OrderBy(n => n, StringComparer.Ordinal).ToList();
                        int start = after == null ? 0 : names.IndexOf(after) + 1;
                        var page = names.Skip(start).Take(ListPageSize).ToList();
                        if (page.Count == 0)
                        {
                            return Ack(id);
                        }
                        // The client can not read an empty string: an empty filter is answered under the namespace's name.
                        var body = new FrameWriter().CString(ns).CString(filter.Length > 0 ? filter : ns).U8(page.Count);
                        foreach (string n in page)
                        {
                            byte[] data = VariableTable.Str(n);
                            body.U8(9).U16(data.Length).Bytes(data).Int(VariableTable.Now(), 8);
                        }
                        return Message(id, OptListResponse, body);
                    }
                default:
                    return Nack(id, 9, "UNKNOWN MESSAGE TYPE");
            }
        }

        private static void WriteObject(FrameWriter w, Variable v)
        {
            w.U16(v.Id).CString(v.Name).U8(1)
                .U8(v.ScaleType).Int(v.ScaleValue, 4).U8((byte)v.Precision).U8(v.Unit).U8(v.ValueType)
                .U16(v.Raw.Length).Bytes(v.Raw).Int(v.Timestamp, 8);
        }

        private static byte[] Ack(int id) => Message(id, RequestResponse, new FrameWriter().U8(1));

        private static byte[] Nack(int id, int code, string info) => Message(id, RequestResponse, new FrameWriter().U8(2).U8(code).CString(info));

        private static byte[] Message(int id, int type, FrameWriter body)
        {
            return new FrameWriter().U16(id).U16(type).U16(HeaderLength + body.Length).Bytes(body.ToArray()).ToArray();
        }

        private void Send(byte version, List<byte[]> messages)
        {
            int length = HeaderLength + messages.Sum(m => m.Length);
            var frame = new FrameWriter().U8(version).U8(messages.Count).U16(0).U16(length);
            messages.ForEach(m => frame.Bytes(m));
            byte[] bytes = frame.ToArray();
            _stream.Write(bytes, 0, bytes.Length);
        }

        private byte[] ReadExactly(int n)
        {
            var buffer = new byte[n];
            _stream.ReadExactly(buffer, 0, n);
            return buffer;
        }

        public void Dispose()
        {
            _client.Close();
            _server.Closed(this);
        }
    }
}
