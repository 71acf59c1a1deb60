/*
 * Fetches a text file over FTP using raw sockets. Connect resolves the host, opens the command
 * socket and logs in; every command goes through sendCommand, readResponse and readLine, which
 * parse the numeric reply. Download runs download on the thread pool. download switches to binary
 * type, checks the file with SIZE, opens a passive data socket, may ask for compressed transfer,
 * reads the whole file into memory and returns it decoded as UTF-8. One lock guards the command
 * socket; Monitor locks are re-entrant, so download can call GetFileSize while holding it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuavaRel.DiagnosticApp.Android.Common.Services.Ftp.Exceptions;
using QuavaRel.DiagnosticApp.Core.Extenstions;
using QuavaRel.DiagnosticApp.Core.Services.Ftp;

namespace QuavaRel.DiagnosticApp.Core.FTPConnection
{
    public class FTPControllerConnection
    {
        /// <summary>
        /// Name of the file as shown in messages; the message builders change its first letter's
        /// case, so it must not be empty.
        /// </summary>
        private string _fileAlias;
        private const int BUFFER_SIZE = 2048;
        /// <summary>
        /// One minute in milliseconds, used as both the send and the receive timeout on every
        /// socket.
        /// </summary>
        private const int FTP_TIMEOUT = 1000 * 60;
        private Socket _commandsSocket;

        private readonly object _locker = new object();

        public FTPControllerConnection(string fileAlias)
        {
            _fileAlias = fileAlias;
        }

        public int Port { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Host { get; set; }
        public bool IsConnected { get; private set; }

        #region Public Methods

        public bool Connect(bool isIPv6 = false)
        {
            // Returns straight away when already logged in.
            if (IsConnected) return IsConnected;
            lock (_locker)
            {
                var cancelEvent = new CancelEventArgs();
                if (cancelEvent.Cancel)
                {
                    throw new FTPConnectionException(GetConnectionFailedMessage("Unknown exception"));
                }

                try
                {
                    IPAddress[] ipAddressesOfHost = null;

                    // For IPv6 only IPv6-family addresses are kept. If none are found, or IPv6
                    // wasn't requested, every address from GetHostAddresses is used, and the first
                    // one is taken.
                    if (isIPv6)
                    {
                        ipAddressesOfHost = Dns.Resolve(Host)
                            .AddressList
                            .Where(el => el.AddressFamily == AddressFamily.InterNetworkV6)
                            .ToArray();
                    }

                    if (ipAddressesOfHost == null || ipAddressesOfHost.Length == 0)
                        ipAddressesOfHost = Dns.GetHostAddresses(Host);

                    if (ipAddressesOfHost.Length == 0)
                        throw new FTPConnectionException(GetConnectionFailedMessage("Couldn't find remote server"));
                    var endpoint = new IPEndPoint(ipAddressesOfHost[0], Port);
                    _commandsSocket = new Socket(endpoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp)
                    {
                        ReceiveBufferSize = BUFFER_SIZE,
                        ReceiveTimeout = FTP_TIMEOUT,
                        SendTimeout = FTP_TIMEOUT
                    };
                    _commandsSocket.Connect(endpoint);
                }
                catch (SocketException)
                {
                    if (_commandsSocket != null && _commandsSocket.Connected)
                    {
                        _commandsSocket.Close();
                    }

                    throw new FTPConnectionException(GetConnectionFailedMessage("Couldn't connect to remote server"));
                }
                catch (Exception)
                {
                    if (_commandsSocket != null && _commandsSocket.Connected)
                    {
                        _commandsSocket.Close();
                    }

                    throw new FTPConnectionException(GetConnectionFailedMessage("Couldn't connect to remote server"));
                }

                string message;
                // The server must greet with reply 220 before login starts.
                int returnValue = readResponse(out message);
                if (returnValue != 220)
                {
                    Disconnect();
                    throw new FTPConnectionException(GetConnectionFailedMessage(message));
                }
                // 331 means a password is needed and 230 means the user is already logged in, so
                // PASS is sent only after 331; after PASS, 230 or 202 counts as success.
                returnValue = sendCommand("USER " + UserName, out message);
                if (returnValue != 331 && returnValue != 230)
                {
                    Disconnect();
                    throw new FTPCreadentionalsException(GetIncorrectCredentioalMessage());
                }
                if (returnValue != 230)
                {
                    returnValue = sendCommand("PASS " + Password, out message);
                    if (returnValue != 230 && returnValue != 202)
                    {
                        Disconnect();
                        throw new FTPCreadentionalsException(GetIncorrectCredentioalMessage());
                    }
                }
                IsConnected = true;
            }

            return IsConnected;
        }

        /// <summary>
        /// Закрывает соединение
        /// </summary>
        public bool Disconnect()
        {
            // Returns true immediately when already disconnected.
            if (!IsConnected) return !IsConnected;
            lock (_locker)
            {
                if (_commandsSocket != null)
                {
                    try
                    {
                        string message;
                        // sendCommand doesn't read a reply to QUIT, and any send error is
                        // swallowed, because the finally block closes and drops the socket in
                        // every case.
                        sendCommand("QUIT", out message);
                    }
                    catch
                    {
                        // ignored
                    }
                    finally
                    {
                        _commandsSocket.Close();
                        _commandsSocket = null;
                    }
                }

                IsConnected = false;
            }

            return !IsConnected;
        }

        private string download(string sourceFilename, CancellationTokenSource cancellation)
        {
            lock (_locker)
            {
                if (string.IsNullOrEmpty(sourceFilename))
                {
                    throw new FTPConnectionException(GetConnectionFailedMessage("File not specified"));
                }

                // Converts the path to the backslash form, e.g. "logs/a.txt" becomes
                // "\logs\a.txt".
                string fileName = adjustDir(sourceFilename);

                // Cancellation is checked only here, before connecting, and later between data
                // reads; a request seen at this point returns null.
                if (cancellation.IsCancellationRequested)
                {
                    return null;
                }

                // Never cleared, so the finally block disconnects after every download, even when
                // the connection was already open before the call.
                bool closeStreamAfterUploading = true;

                if (!IsConnected)
                {
                    Connect();
                }
                setBinaryMode(true);

                Socket socketData = null;
                try
                {
                    // Serves only to confirm the file exists: a reply other than 213 throws
                    // FTPFileNotFoundException, and the size is discarded.
                    GetFileSize(fileName);

                    using (MemoryStream resultStream = new MemoryStream())
                    {
                        using (MemoryStream tempStream = new MemoryStream())
                        {
                            // PASV is sent and the data socket opened before RETR, so the file has
                            // a connection to arrive on.
                            using (socketData = createDataSocket())
                            {
                                string ans;
                                int result = sendCommand("MODE Z", out ans);


                                // Reply 200 to MODE Z means the server agreed to send the data
                                // compressed.
                                bool isConvertNeeded = (result == 200);

                                result = sendCommand("RETR " + fileName, out ans);
                                // 150 and 125 signal that the transfer is starting; 226 is
                                // accepted as well.
                                if (result != 150 && result != 125 && result != 226)
                                {
                                    throw new FTPConnectionException(GetConnectionFailedMessage(ans));
                                }
                                byte[] buffer = new byte[BUFFER_SIZE];

                                // DeflateStream reads raw deflate data, so the two-byte zlib
                                // header that opens a MODE Z stream is read and thrown away first.
                                if (isConvertNeeded)
                                {
                                    socketData.Receive(buffer, 2, 0);
                                }

                                int receivedBytesCount;
                                // Reads until the server ends the data connection (Receive returns
                                // 0) or cancellation is requested; after a cancellation, whatever
                                // has arrived is still decoded and returned.
                                do
                                {
                                    receivedBytesCount = socketData.Receive(buffer, buffer.Length, 0);
                                    tempStream.Write(buffer, 0, receivedBytesCount);
                                } while (receivedBytesCount > 0 && !cancellation.IsCancellationRequested);

                                // Rewinds so the copy below starts at the first byte.
                                tempStream.Seek(0, SeekOrigin.Begin);

                                if (isConvertNeeded)
                                {
                                    using (DeflateStream decompressor = new DeflateStream(tempStream,
                                        CompressionMode.Decompress))
                                    {
                                        decompressor.CopyTo(resultStream);
                                    }
                                }
                                else
                                {
                                    tempStream.CopyTo(resultStream);
                                }

                                // Closes the data socket and reads the next reply from the command
                                // socket; that reply is not checked.
                                closeDataSocket(socketData, out ans);
                            }
                        }

                        // Decodes the bytes as UTF-8 and removes every U+FEFF byte-order mark
                        // before the parser's conversion.
                        string fileContent =
                            FtpFileParser.ConvertUnicodeCodes(
                                Encoding.UTF8.GetString(resultStream.ToArray())
                                    .Replace('\uFEFF'.ToString(), string.Empty));

                        return fileContent;
                    }
                }
                finally
                {
                    if (closeStreamAfterUploading)
                    {
                        Disconnect();
                    }
                }
            }
        }

        /// <summary>
        /// Runs the blocking download on a thread-pool thread; its exceptions surface when the task
        /// is awaited.
        /// </summary>
        public Task<string> Download(string sourceFilename, CancellationTokenSource cancellation)
        {
            return Task.Run(() => download(sourceFilename, cancellation));
        }

        /// <summary>
        /// Проверка наличия файла прошивки на сервере
        /// </summary>
        /// <param name="filename">Путь до файла на сервере</param>
        /// <returns></returns>
        public bool FtpFileExists(string filename)
        {
            lock (_locker)
            {
                // Disconnects afterwards only if this call opened the connection itself.
                bool closeStreamAfterUploading = false;
                if (!IsConnected)
                {
                    closeStreamAfterUploading = true;
                    Connect();
                }
                try
                {
                    string message;
                    int result = sendCommand("SIZE " + adjustDir(filename), out message);
                    // 550 from SIZE is taken to mean the file is absent and 213 that it exists;
                    // any other reply throws.
                    if (result == 550)
                    {
                        return false;
                    }
                    if (result != 213)
                    {
                        throw new FTPConnectionException(GetConnectionFailedMessage(message));

                    }

                    return true;
                }
                finally
                {
                    if (closeStreamAfterUploading)
                    {
                        Disconnect();
                    }
                }
            }
        }

        /// <summary>
        /// Выдает доп инфу по файлу прошивки, доступному на сервере
        /// </summary>
        /// <param name="filename">Путь до файла на сервере</param>
        /// <returns></returns>
        public long GetFileSize(string filename)
        {
            lock (_locker)
            {
                bool closeStreamAfterUploading = false;
                if (!IsConnected)
                {
                    closeStreamAfterUploading = true;
                    Connect();
                }

                try
                {
                    string message;

                    string asRequest = adjustDir(filename);

                    int result = sendCommand("SIZE " + asRequest, out message);
                    if (result != 213)
                    {
                        throw new FTPFileNotFoundException(GetFileNotFoundMessage());
                    }

                    // The reply line still ends in '\r', e.g. "213 12345\r"; Substring(4) gives
                    // "12345\r", which long.Parse accepts as trailing white space, yielding 12345.
                    return long.Parse(message.Substring(4));
                }
                finally
                {
                    if (closeStreamAfterUploading)
                    {
                        Disconnect();
                    }
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Turns forward slashes into backslashes and adds a leading backslash when missing, e.g.
        /// "/cfg/a.xml" becomes "\cfg\a.xml" and "a.xml" becomes "\a.xml".
        /// </summary>
        private static string adjustDir(string path)
        {
            path = path.Replace('/', '\\');

            return (((path.StartsWith("\\")) ? "" : "\\") + path);
        }

        /// <summary>
        /// Takes the first three characters as the reply code; a line of three characters or fewer
        /// gives -1, and a non-numeric prefix makes int.Parse throw.
        /// </summary>
        private int readResponse(out string message)
        {
            message = readLine();
            if (message.Length > 3)
            {
                return int.Parse(message.Substring(0, 3));
            }
            return -1;
        }

        private string readLine()
        {
            string resultstring = string.Empty;
            byte[] buffer = new byte[BUFFER_SIZE];
            int dataSize;
            do
            {
                // Keeps reading only while a read fills the whole 2048-byte buffer, so a shorter
                // read is taken as the end of the reply.
                dataSize = _commandsSocket.Receive(buffer, buffer.Length, 0);
                resultstring += Encoding.ASCII.GetString(buffer, 0, dataSize);
            } while (dataSize == buffer.Length);
            string[] arrResult = resultstring.Split(new char[] { '\n' });
            // With more than two pieces the second-to-last is kept, since the last is empty after
            // the final newline: "150-a\r\n150 b\r\n" splits into "150-a\r", "150 b\r" and "",
            // giving "150 b\r". The kept line still ends in '\r'.
            resultstring = (arrResult.Length > 2) ? arrResult[arrResult.Length - 2] : arrResult[0];
            // A fourth character other than a space marks an unfinished multi-line reply such as
            // "211-...", so this text is dropped and the next chunk is read.
            if (resultstring.Length > 4 && !resultstring.Substring(3, 1).Equals(" "))
            {
                return readLine();
            }
            return resultstring;
        }

        private int sendCommand(string command, out string message)
        {
            message = string.Empty;
            // Refusing CR and LF keeps each call to a single command line.
            if (command.IndexOf('\r') >= 0 || command.IndexOf('\n') >= 0)
            {
                throw new FTPConnectionException(GetConnectionFailedMessage("Invalid command argument"));
            }
            try
            {
                // ASCII encoding turns any non-ASCII character into '?'.
                byte[] arrayData = Encoding.ASCII.GetBytes((command + "\r\n").ToCharArray());
                _commandsSocket.Send(arrayData, arrayData.Length, 0);
                // The reply to QUIT is not read; 0 is returned instead.
                if (command == "QUIT")
                {
                    message = string.Empty;
                    return 0;
                }
                return readResponse(out message);
            }
            finally
            {
                // An empty reply text, including the one QUIT leaves, is replaced with a generic
                // text before returning.
                if (string.IsNullOrEmpty(message))
                {
                    message = "Communication error.";
                }
            }
        }

        private Socket createDataSocket()
        {
            string message;
            if (sendCommand("PASV", out message) != 227)
            {
                throw new FTPConnectionException(GetConnectionFailedMessage(message));
            }

            // The 227 reply carries six comma-separated numbers in parentheses: four address
            // bytes, then the port's high and low bytes.
            int startPos = message.IndexOf('(');
            int endPos = message.IndexOf(')');
            string substr = message.Substring(startPos + 1, endPos - startPos - 1);
            var stringParts = new int[6];
            int length = substr.Length;
            int i = 0, currentStringPartIndex = 0;
            string partValue = "";
            // Each digit is added to the current number, and a comma or the last character closes
            // it; any other character, even a space, is rejected.
            while (i < length && currentStringPartIndex <= 6)
            {
                char c = char.Parse(substr.Substring(i, 1));
                if (char.IsDigit(c))
                {
                    partValue += c;
                }
                else if (c != ',')
                {
                    throw new FTPConnectionException(GetConnectionFailedMessage("Malformed PASV result: " + message));
                }
                if (c == ',' || i + 1 == length)
                {
                    try
                    {
                        // A seventh number overruns the six-slot array, and that exception is
                        // caught here and reported as a malformed reply; fewer than six numbers
                        // leave the remaining slots at 0.
                        stringParts[currentStringPartIndex++] = int.Parse(partValue);
                        partValue = "";
                    }
                    catch (Exception)
                    {
                        throw new FTPConnectionException(GetConnectionFailedMessage("Malformed PASV result (not supported?): " + message));
                    }
                }
                i += 1;
            }

            string ipAddress = stringParts[0] + "." + stringParts[1] + "." + stringParts[2] + "." + stringParts[3];
            // E.g. a high byte of 19 and a low byte of 137 give 19 * 256 + 137 = 5001.
            int port = (stringParts[4] << 8) + stringParts[5];
            return createSocket(ipAddress, port, false);
        }

        /// <summary>
        /// With isIPv6 false, as createDataSocket passes it, the text goes straight to
        /// IPAddress.Parse, outside the try block below, so a host name throws FormatException
        /// unwrapped.
        /// </summary>
        private Socket createSocket(string ipAddress, int port, bool isIPv6)
        {
            IPAddress[] ipAddressesOfHost = null;

            if (isIPv6)
            {
                ipAddressesOfHost = Dns.Resolve(ipAddress)
                    .AddressList
                    .Where(el => el.AddressFamily == AddressFamily.InterNetworkV6)
                    .ToArray();
            }

            if (ipAddressesOfHost == null || ipAddressesOfHost.Length == 0)
                ipAddressesOfHost = new[] { IPAddress.Parse(ipAddress) };
            Socket server = null;
            try
            {
                var endpoints = new IPEndPoint(ipAddressesOfHost[0], port);
                server = new Socket(endpoints.AddressFamily, SocketType.Stream, ProtocolType.Tcp)
                {
                    ReceiveBufferSize = BUFFER_SIZE,
                    ReceiveTimeout = FTP_TIMEOUT,
                    SendTimeout = FTP_TIMEOUT
                };
                server.Connect(endpoints);
            }
            catch (SocketException)
            {
                if (server != null && server.Connected)
                {
                    server.Close();
                }
                throw new FTPConnectionException(GetConnectionFailedMessage("Can't connect to remote server"));
            }
            catch (Exception)
            {
                if (server != null && server.Connected)
                {
                    server.Close();
                }
                throw new FTPConnectionException(GetConnectionFailedMessage("Can't connect to remote server"));
            }
            return server;
        }

        /// <summary>
        /// A null socket throws. A socket that is no longer connected is treated as a finished
        /// transfer (226) and no reply is read. Otherwise the socket is closed and the next
        /// command-socket reply is returned.
        /// </summary>
        private int closeDataSocket(Socket socket, out string message)
        {
            if (socket == null)
            {
                throw new FTPConnectionException(GetConnectionFailedMessage("Unknown issue"));
            }

            if (!socket.Connected)
            {
                message = string.Empty;
                return 226;
            }

            socket.Close();

            return readResponse(out message);
        }

        private void setBinaryMode(bool isBynary)
        {
            string message;
            if (sendCommand((isBynary ? "TYPE I" : "TYPE A"), out message) != 200)
            {
                throw new FTPConnectionException(GetConnectionFailedMessage(message));
            }
        }

        /// <summary>
        /// Builds "&lt;Alias&gt; &lt;FileNotFound&gt;. &lt;PleaseMakeSureFileIsPresent&gt;" from
        /// translated strings, with the alias capitalised.
        /// </summary>
        private string GetFileNotFoundMessage()
        {

            return _fileAlias.FirstToUpper() + " "
                + CommonSingleton.Instance.CommonInterface.Translate("FileNotFound")
                + ". "
                + CommonSingleton.Instance.CommonInterface.Translate("PleaseMakeSureFileIsPresent");


        }

        /// <summary>
        /// Builds "&lt;IncorectLoginOrPasswordForLoading&gt; &lt;alias&gt;.
        /// &lt;TryToReloginFtpCred&gt;" with the alias's first letter lower-cased.
        /// </summary>
        private string GetIncorrectCredentioalMessage()
        {

            return CommonSingleton.Instance.CommonInterface.Translate("IncorectLoginOrPasswordForLoading")
                + " "
                + _fileAlias.FirstToLower()
                + ". "
                + CommonSingleton.Instance.CommonInterface.Translate("TryToReloginFtpCred");


        }

        /// <summary>
        /// Wraps the translated UnknownException text in the standard connection-failure message.
        /// </summary>
        public string GetConnectionFailedUnknownMessage(string failed)
        {
            return GetConnectionFailedMessage(CommonSingleton.Instance.CommonInterface.Translate("UnknownException"));
        }

        /// <summary>
        /// Places the reason R inside translated text: "&lt;ConnectionForTransferring&gt;
        /// &lt;alias&gt; &lt;failed&gt;. R. &lt;TryToRelogin&gt;.", lower-casing the first letters
        /// of the alias and of the Failed text.
        /// </summary>
        private string GetConnectionFailedMessage(string message)
        {


            return CommonSingleton.Instance.CommonInterface.Translate("ConnectionForTransferring")
                + " "
                + _fileAlias.FirstToLower() + " "
                + CommonSingleton.Instance.CommonInterface.Translate("Failed").FirstToLower()
                + ". "
                + message
                + ". "
                + CommonSingleton.Instance.CommonInterface.Translate("TryToRelogin") + ".";

        }

        #endregion
    }
}
