// Stand-in for the controller: starts the MenuProtocol, ActionProtocol and FTP listeners on 127.0.0.1
// over one shared variable table.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace Controller
{
    public sealed class ControllerServer : IDisposable
    {
        public const string User = "service";
        public const string Password = "wind123";

        private readonly List<TcpListener> _listeners = new List<TcpListener>();
        private readonly List<IDisposable> _connections = new List<IDisposable>();

        public int MenuPort { get; private set; }
        public int ActionPort { get; private set; }
        public int FtpPort { get; private set; }

        /// <summary>The controller's variables, shared by the menu and the action protocol.</summary>
        public VariableTable Variables { get; } = new VariableTable();

        internal MenuTree Menu { get; private set; }

        /// <summary>The turbine's state shown as the menu's status line: Running, Stopped...</summary>
        internal string Status { get; set; } = "Running";

        /// <summary>The controller's files served over FTP, by path (\Log\OS.PRP); seeded from Files/.</summary>
        public ConcurrentDictionary<string, byte[]> Files { get; } = new ConcurrentDictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

        public static string FilePath(string path) => "\\" + path.Replace('/', '\\').TrimStart('\\');

        /// <summary>Ports 0 pick free ones; the bound ports are in MenuPort, ActionPort, FtpPort.</summary>
        public static ControllerServer Start(int menuPort, int actionPort, int ftpPort)
        {
            var server = new ControllerServer();
            server.Menu = new MenuTree(server.Variables);
            Assembly assembly = typeof(ControllerServer).Assembly;
            foreach (string name in assembly.GetManifestResourceNames())
            {
                using (Stream s = assembly.GetManifestResourceStream(name))
                {
                    var m = new MemoryStream();
                    s.CopyTo(m);
                    server.Files[FilePath(name)] = m.ToArray();
                }
            }
            server.MenuPort = server.Listen(menuPort, client => new MenuSession(server, client));
            server.ActionPort = server.Listen(actionPort, client => new ActionSession(server, client));
            server.FtpPort = server.Listen(ftpPort, client => new FtpSession(server, client));
            server.Variables.Changed += v =>
            {
                foreach (var session in server.MenuSessions())
                {
                    if (session.LoggedIn)
                    {
                        session.SendUpdate(v);
                    }
                }
            };
            return server;
        }

        private int Listen(int port, Func<TcpClient, IDisposable> accept)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            _listeners.Add(listener);
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        lock (_connections)
                        {
                            _connections.Add(accept(client));
                        }
                    }
                }
                catch (SocketException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        internal List<MenuSession> MenuSessions()
        {
            lock (_connections)
            {
                return _connections.FindAll(c => c is MenuSession).ConvertAll(c => (MenuSession)c);
            }
        }

        /// <summary>The menu and action protocol sessions open now (a client's logout closes its session).</summary>
        public int MenuSessionCount => MenuSessions().Count;

        public int ActionSessionCount
        {
            get
            {
                lock (_connections)
                {
                    return _connections.FindAll(c => c is ActionSession).Count;
                }
            }
        }

        internal void Closed(IDisposable connection)
        {
            lock (_connections)
            {
                _connections.Remove(connection);
            }
        }

        public void Dispose()
        {
            foreach (var listener in _listeners)
            {
                listener.Stop();
            }
            List<IDisposable> open;
            lock (_connections)
            {
                open = new List<IDisposable>(_connections);
            }
            open.ForEach(c => c.Dispose());
        }
    }
}
