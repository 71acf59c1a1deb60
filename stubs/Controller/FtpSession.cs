// Stand-in for the controller's FTP server (TCP 21): USER/PASS, TYPE, SIZE, PASV, MODE Z, RETR, QUIT over the
// files in Files/ (paths with backslashes: \APPLETS\Mobile\Layout.xml, \Log\OS.PRP and their zh variants).
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Controller
{
    internal sealed class FtpSession : IDisposable
    {
        private readonly ControllerServer _server;
        private readonly TcpClient _client;
        private readonly NetworkStream _stream;
        private TcpListener _passive;
        private bool _zlib;
        private string _user;
        private bool _loggedIn;

        public FtpSession(ControllerServer server, TcpClient client)
        {
            _server = server;
            _client = client;
            _stream = client.GetStream();
            new Thread(Run) { IsBackground = true }.Start();
        }

        private byte[] GetFile(string path)
        {
            byte[] file;
            return _server.Files.TryGetValue(ControllerServer.FilePath(path), out file) ? file : null;
        }

        private void Run()
        {
            try
            {
                var reader = new StreamReader(_stream, Encoding.ASCII);
                Reply("220 Controller FTP ready");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int space = line.IndexOf(' ');
                    string command = (space < 0 ? line : line.Substring(0, space)).ToUpperInvariant();
                    string argument = space < 0 ? string.Empty : line.Substring(space + 1);
                    if (command == "QUIT")
                    {
                        Reply("221 Goodbye");
                        return;
                    }
                    if (command == "USER")
                    {
                        _user = argument;
                        Reply("331 Password required");
                    }
                    else if (command == "PASS")
                    {
                        _loggedIn = _user == ControllerServer.User && argument == ControllerServer.Password;
                        Reply(_loggedIn ? "230 Logged in" : "530 Login incorrect");
                    }
                    else if (!_loggedIn)
                    {
                        Reply("530 Not logged in");
                    }
                    else if (command == "TYPE")
                    {
                        Reply("200 Type set to " + argument);
                    }
                    else if (command == "MODE")
                    {
                        _zlib = argument.Trim().ToUpperInvariant() == "Z";
                        Reply(_zlib || argument.Trim().ToUpperInvariant() == "S" ? "200 Mode set" : "504 Mode not supported");
                    }
                    else if (command == "SIZE")
                    {
                        byte[] file = GetFile(argument);
                        Reply(file == null ? "550 File not found" : "213 " + file.Length);
                    }
                    else if (command == "PASV")
                    {
                        _passive?.Stop();
                        _passive = new TcpListener(IPAddress.Loopback, 0);
                        _passive.Start();
                        int port = ((IPEndPoint)_passive.LocalEndpoint).Port;
                        Reply(string.Format("227 Entering Passive Mode (127,0,0,1,{0},{1})", port >> 8, port & 255));
                    }
                    else if (command == "RETR")
                    {
                        Retrieve(argument);
                    }
                    else
                    {
                        Reply("502 Command not implemented");
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException)
            {
            }
            finally
            {
                Dispose();
            }
        }

        private void Retrieve(string path)
        {
            byte[] file = GetFile(path);
            if (file == null || _passive == null)
            {
                Reply(file == null ? "550 File not found" : "425 Use PASV first");
                return;
            }
            using (TcpClient data = _passive.AcceptTcpClient())
            {
                _passive.Stop();
                _passive = null;
                Reply("150 Opening BINARY mode data connection");
                byte[] payload = file;
                if (_zlib)
                {
                    var compressed = new MemoryStream();
                    using (var z = new ZLibStream(compressed, CompressionLevel.Optimal, true))
                    {
                        z.Write(file, 0, file.Length);
                    }
                    payload = compressed.ToArray();
                }
                NetworkStream dataStream = data.GetStream();
                dataStream.Write(payload, 0, payload.Length);
                data.Client.Shutdown(SocketShutdown.Send);
                // The client reads to the end, then closes its side: only then does it wait for the 226.
                data.Client.ReceiveTimeout = 10000;
                try
                {
                    while (dataStream.Read(new byte[64], 0, 64) > 0)
                    {
                    }
                }
                catch (IOException)
                {
                }
            }
            Reply("226 Transfer complete");
        }

        /// <summary>One reply per TCP segment: the client reads each reply with one receive.</summary>
        private void Reply(string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text + "\r\n");
            _stream.Write(bytes, 0, bytes.Length);
        }

        public void Dispose()
        {
            _passive?.Stop();
            _client.Close();
            _server.Closed(this);
        }
    }
}
