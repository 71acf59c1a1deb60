// Stand-in for the controller's MenuProtocol server (TCP 8080): one session per connection, each with its own
// position in the menu tree; pages of 11 lines, user buttons, status, value edits and value updates.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Controller
{
    internal sealed class MenuSession : IDisposable
    {
        public const int PageLines = 11;
        private const int PageUp = 0xFEFE, PageDown = 0xFEFF, LineUp = 0xFEFC, LineDown = 0xFEFD, Home = 0;
        private static readonly int[] LogOutCodes = { 0xF002 };

        // WP4000 value type -> menu value type
        private static readonly Dictionary<byte, byte> MenuTypes = new Dictionary<byte, byte>
        {
            { 2, 1 }, { 6, 5 }, { 7, 6 }, { 13, 8 }, { 14, 9 }, { 9, 11 }, { 11, 14 },
        };

        private static readonly Dictionary<byte, string> Units = new Dictionary<byte, string>
        {
            { 11, "°C" }, { 12, "Hz" }, { 14, "m/s" }, { 15, "rpm" }, { 16, "°" }, { 19, "V" }, { 21, "kW" },
        };

        private readonly ControllerServer _server;
        private readonly TcpClient _client;
        private readonly Stream _stream;
        private readonly object _sendLock = new object();
        private MenuPage _page;
        private int _top;
        private bool _readOnly;

        public MenuSession(ControllerServer server, TcpClient client)
        {
            _server = server;
            _client = client;
            _stream = client.GetStream();
            new Thread(Run) { IsBackground = true }.Start();
        }

        public bool LoggedIn => _page != null;

        private void Run()
        {
            try
            {
                while (true)
                {
                    int type = U8();
                    switch (type)
                    {
                        case 11: // host info
                            Int(4);
                            break;
                        case 12: // language request
                            Int(4); Int(4); U8(); Int(4);
                            string language = Str();
                            Send(new FrameWriter().U8(15).Bytes(Encoding.ASCII.GetBytes(language == "zh" ? "zho" : "eng"))
                                .U8(2).Bytes(Encoding.ASCII.GetBytes("engzho")));
                            break;
                        case 14: // login
                            string user = Str();
                            U8();  // access level
                            _readOnly = U8() == 1;
                            string password = Str();
                            if (user != ControllerServer.User || password != ControllerServer.Password)
                            {
                                Send(new FrameWriter().U8(14).LString("Wrong user name or password"));
                                break;
                            }
                            _page = _server.Menu.Home;
                            _top = 0;
                            SendButtons();
                            SendStatus(_server.Status);
                            SendMenu();
                            break;
                        case 6:  // link or button
                            int id = (int)Int(2);
                            U8();
                            if (LoggedIn)
                            {
                                Activated(id);
                            }
                            break;
                        case 7:  // client update of a variable
                            int varId = (short)Int(2);
                            byte menuType = U8();
                            byte[] raw = ReadValue(menuType);
                            if (LoggedIn)
                            {
                                Update(varId, menuType, raw);
                            }
                            break;
                        default:
                            throw new IOException("Unknown menu message " + type);
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
            {
            }
            finally
            {
                Dispose();
            }
        }

        private void Activated(int id)
        {
            if (LogOutCodes.Contains(id))
            {
                SendStatus("Goodbye");
                return;
            }
            int max = Math.Max(0, _page.Lines.Count - PageLines);
            switch (id)
            {
                case PageUp: _top = Math.Max(0, _top - PageLines); break;
                case PageDown: _top = Math.Min(max, _top + PageLines); break;
                case LineUp: _top = Math.Max(0, _top - 1); break;
                case LineDown: _top = Math.Min(max, _top + 1); break;
                case Home: _page = _server.Menu.Home; _top = 0; break;
                case MenuTree.StartButton: SetStatus("Running"); return;
                case MenuTree.StopButton: SetStatus("Stopped"); return;
                case MenuTree.ResetButton: SetStatus("Reset done"); return;
                default:
                    MenuLine line = _page.Lines.Skip(_top).Take(PageLines).FirstOrDefault(l => l.Id == id && l.Target != null);
                    if (line == null)
                    {
                        return;
                    }
                    _page = line.Target;
                    _top = 0;
                    break;
            }
            SendMenu();
        }

        private void Update(int varId, byte menuType, byte[] raw)
        {
            MenuLine line = _page.Lines.Skip(_top).Take(PageLines).FirstOrDefault(l => l.Variable != null && l.Variable.Id == varId);
            string error = null;
            if (line == null || line.Type != LineType.VarRw || _readOnly)
            {
                error = "Variable is read-only";
            }
            else if (MenuTypes[line.Variable.ValueType] != menuType)
            {
                error = "Wrong type";
            }
            else if (_server.Variables.Set(line.Variable, raw) != 0)
            {
                error = "Update refused";
            }
            if (error != null)
            {
                Send(new FrameWriter().U8(4).LString("Update of variable " + varId).Bytes(new byte[9]).LString(error));
            }
        }

        /// <summary>Sends the new value of a variable: [2][s16 id][u8 0][u8 type][value][s64 time].</summary>
        public void SendUpdate(Variable v)
        {
            Send(new FrameWriter().U8(2).U16(v.Id).U8(0).U8(MenuTypes[v.ValueType]).Bytes(MenuValue(v)).Int(v.Timestamp, 8));
        }

        private void SendMenu()
        {
            var w = new FrameWriter().U8(1);
            var lines = _page.Lines.Skip(_top).Take(PageLines).ToList();
            for (int i = 0; i < PageLines; i++)
            {
                if (i >= lines.Count)
                {
                    w.U16(0).U8((int)LineType.Null);
                    continue;
                }
                MenuLine line = lines[i];
                LineType type = line.Type == LineType.VarRw && _readOnly ? LineType.VarRo : line.Type;
                w.U16(line.Id).U8((int)type).LString(line.Text);
                if (line.Variable != null)
                {
                    Variable v = line.Variable;
                    string unit;
                    w.U16(v.Id).U8(MenuTypes[v.ValueType]).Bytes(MenuValue(v))
                        .LString(Units.TryGetValue(v.Unit, out unit) ? unit : string.Empty)
                        .U8(v.ScaleType).Int(v.ScaleType == 0 ? 1 : v.ScaleValue, 4).U8((byte)v.Precision);
                }
            }
            Send(w);
        }

        private void SendButtons()
        {
            var w = new FrameWriter().U8(3);
            int[] ids = { MenuTree.StartButton, MenuTree.StopButton, MenuTree.ResetButton };
            for (int i = 0; i < 9; i++)
            {
                if (i < ids.Length)
                {
                    w.U16(ids[i]).LString(MenuTree.ButtonTexts[i]).U8(1);
                }
                else
                {
                    w.U16(0).LString(string.Empty).U8(0);
                }
            }
            Send(w);
        }

        private void SendStatus(string status) => Send(new FrameWriter().U8(10).U16(0).LString(status));

        private void SetStatus(string status)
        {
            _server.Status = status;
            foreach (var session in _server.MenuSessions().Where(s => s.LoggedIn))
            {
                session.SendStatus(status);
            }
        }

        private static byte[] MenuValue(Variable v)
        {
            if (v.ValueType == 9)
            {
                return new FrameWriter().LString(Encoding.UTF8.GetString(v.Raw).TrimEnd('\0')).ToArray();
            }
            return v.Raw;
        }

        private byte[] ReadValue(byte menuType)
        {
            switch (menuType)
            {
                case 1: case 5: return Bytes(2);
                case 6: case 8: return Bytes(4);
                case 9: case 14: return Bytes(8);
                case 11: return VariableTable.Str(Str());
                default: throw new IOException("Unsupported menu value type " + menuType);
            }
        }

        private void Send(FrameWriter w)
        {
            byte[] bytes = w.ToArray();
            try
            {
                lock (_sendLock)
                {
                    _stream.Write(bytes, 0, bytes.Length);
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
            }
        }

        private byte U8()
        {
            int b = _stream.ReadByte();
            if (b < 0)
            {
                throw new EndOfStreamException();
            }
            return (byte)b;
        }

        private byte[] Bytes(int n)
        {
            var b = new byte[n];
            _stream.ReadExactly(b, 0, n);
            return b;
        }

        private long Int(int size)
        {
            long v = 0;
            foreach (byte b in Bytes(size))
            {
                v = (v << 8) | b;
            }
            return v;
        }

        /// <summary>u16 length + UTF-8 (the client writes a 0 byte and a 7-bit length, the same below 128 bytes).</summary>
        private string Str() => Encoding.UTF8.GetString(Bytes((int)Int(2)));

        public void Dispose()
        {
            _client.Close();
            _server.Closed(this);
        }
    }
}
