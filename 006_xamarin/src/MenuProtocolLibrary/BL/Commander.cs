/*
 * Runs panel login, menu-line, button, language and timeout requests one at a time on a single
 * background loop that works against the shared DataModel. The public methods only wrap their
 * arguments in a Worker and enqueue it. LogIn also reopens the queue and starts the long-running
 * Run loop, so queued requests are only processed once LogIn has run. The *OwnThread methods do
 * the actual work on that loop and move Model.State between Disconnected, Connecting, Connected
 * and LoggedIn. On connection loss the queue is emptied and exited, and the loop stops until the
 * next LogIn.
 */
using System;
using System.Threading.Tasks;

namespace QuavaRel.MenuProtocol.BL
{
    using EventArgs = QuavaRel.MenuProtocol.EventArgs;
    using Threading;
    using Model;
    using BL.Protocol;
    using System.Threading;

    /// <summary>
    /// Acts as the connection-loss handler for the ConnectionManager it creates.
    /// </summary>
    internal class Commander : QuavaRel.MenuProtocol.SAL.IConnectionLostHandler
    {
        /// <summary>
        /// Keeps the Run loop going; LogIn sets it, and connection loss or a throwing worker clears
        /// it.
        /// </summary>
        private bool _isRunning;
        private Task _thread;
        /// <summary>
        /// Credentials from the last login that reached the end of LogInOwnThread; the LoggedIn
        /// case compares against them to decide whether the session can be reused.
        /// </summary>
        private LoginData _lastLoginData;

        /// <summary>
        /// Filled by the calling threads and drained by the Run loop.
        /// </summary>
        private readonly QueueForThreading<IWorker> _queue = new QueueForThreading<IWorker>(10);
        public object _lockObj = new object();

        public DataModel Model { get; private set; }

        public SAL.ConnectionManager ConnectionManagerInstance { get; private set; }

        public int PanelID { get; private set; }


        public Commander(DataModel model)
        {
            Model = model;
            // A new commander starts disconnected, so the first LogIn takes the Disconnected path.
            Model.State = DataModel.PanelState.Disconnected;

            // The connection manager gets this commander as its loss handler and shares the same
            // model.
            ConnectionManagerInstance = new SAL.ConnectionManager(this, Model);
            _isRunning = false;

        }


        private void ConnectionTimeoutOwnThread()
        {
            Model.UpdateDataLoginResult("Connection timeout");
        }

        /// <summary>
        /// Runs on the worker loop. In the Connecting and Connected states, and in LoggedIn when
        /// the credentials differ, it drops the connection and calls itself again so the state is
        /// checked afresh after the drop.
        /// </summary>
        private void LogInOwnThread(LoginData loginData, bool isDesktop)
        {
            switch(Model.State)
            {
                case DataModel.PanelState.Connecting:
                    ConnectionManagerInstance.OnConnectionLost();
                    LogInOwnThread(loginData, isDesktop);
                    return;
                case DataModel.PanelState.Connected:
                    ConnectionManagerInstance.OnConnectionLost();
                    LogInOwnThread(loginData, isDesktop);
                    return;
                case DataModel.PanelState.Disconnected:
                    // Connecting is set before the blocking Connect, so the checks below can tell
                    // whether another thread changed the state in the meantime.
                    Model.State = DataModel.PanelState.Connecting;

                    string connectionResult;
                    try
                    {
                        connectionResult = ConnectionManagerInstance.Connect(loginData, isDesktop, false);
                    }
                    catch (TaskCanceledException)
                    {
                        return;
                    }
                    catch (System.Net.Sockets.SocketException e)
                    {
                        AppletLogWriter.Error(e);

                        // If LogOut or a connection loss moved the state away from Connecting
                        // during Connect, the failure is dropped so that newer state is not
                        // overwritten.
                        if(Model.State != DataModel.PanelState.Connecting)
                            return;

                        Model.State = DataModel.PanelState.Disconnected;
                        Model.UpdateDataLoginResult("Can not connect to server");
                        // This break still records loginData as _lastLoginData below.
                        break;
                    }

                    // Connect returns null on success; any other value is an error text that goes
                    // straight into the login result.
                    if (connectionResult != null)
                    {
                        if (Model.State != DataModel.PanelState.Connecting)
                            return;

                        Model.State = DataModel.PanelState.Disconnected;
                        Model.UpdateDataLoginResult(connectionResult);
                    }
                    else
                    {
                        Model.State = DataModel.PanelState.Connected;

                        // The language request is sent before the login message. The
                        // seven-argument LoginData constructor leaves Language null, so no request
                        // is sent in that case.
                        if (loginData.Language != null)
                            OnSetLanguageOwnThread(loginData.Language);

                        // Only ReadOnly maps to active level 1; every other ActiveLevel is sent as
                        // 0.
                        ConnectionManagerInstance.MessageSender.SendLoginInfo
                        (
                            (byte)loginData.AccessLevel,
                            loginData.Name,
                            loginData.Password,
                            (loginData.ActiveLevel == Protocol.ActiveLevel.ReadOnly) ? (byte)1 : (byte)0
                        );
                    }
                    break;
                case DataModel.PanelState.LoggedIn:
                    // A repeat login with the same IP, access level, name, password and active
                    // level reuses the session. For example, pressing login twice with unchanged
                    // fields calls LogInSucceed without reconnecting, while any difference drops
                    // the connection and retries.
                    if (CheckSameIp(loginData) && CheckSameLoginPasword(loginData))
                    {

                        Model.LogInSucceed();
                    }
                    else
                    {
                        ConnectionManagerInstance.OnConnectionLost();
                        LogInOwnThread(loginData, isDesktop);
                        return;
                    }
                    break;
                default:
                    break;
            }

            // Reached after every break, including a failed connect, so the next comparison uses
            // this attempt.
            _lastLoginData = loginData;
        }

        private void OnMenuLineClickOwnThread(int num)
        {
            // Clicks are ignored unless logged in; num indexes Model.MenuLines directly.
            if (Model.State == DataModel.PanelState.LoggedIn)
            {
                MenuLineData menuLine = Model.MenuLines[num];
                menuLine.MenuLineClick();
            }
        }

        private void OnMenuLineUpdateClickOwnThread(int num, EventArgs.UpdateValueEventArgs args)
        {
            if (Model.State == DataModel.PanelState.LoggedIn)
            {
                MenuLineData menuLine = Model.MenuLines[num];
                menuLine.MenuLineUpdateClick(args);
            }
        }

        private void OnSetLanguageOwnThread(string language)
        {
            ConnectionManagerInstance.MessageSender.SendLanguageRequest(language);
        }

        private void OnButtonClickOwnThread(int num, ButtonData.ButtonType type)
        {
            if (Model.State == DataModel.PanelState.LoggedIn)
            {
                switch (type)
                {
                    case ButtonData.ButtonType.User:
                        // User buttons may be absent. Both lists check the upper bound, so num 3
                        // with three buttons is ignored.
                        if (Model.UserButtons != null && num < Model.UserButtons.Length)
                            Model.UserButtons[num].Button_Click();
                        break;
                    case ButtonData.ButtonType.Standart:
                        if(num < Model.Buttons.Length)
                            Model.Buttons[num].Button_Click();
                        break;
                }
            }
        }

        //Is entering loop when done. Has to be called in another thread.
        private void Run()
        {
            // A null item counts as no work, and the 1 ms sleep keeps the loop from spinning.
            while (_isRunning)
            {
                try
                {
                    IWorker work = _queue.Dequeue();

                    if (work != null)
                    {
                        work.DoWork();
                    }
                    else
                        Thread.Sleep(1);
                }
                catch (Exception e)
                {
                    // Any exception from a worker ends the session: the connection is dropped and
                    // the loop stops, so later requests wait for the next LogIn.
                    AppletLogWriter.Error(e);

                    ConnectionManagerInstance.OnConnectionLost();
                    _isRunning = false;
                }
            }
        }

        /// <summary>
        /// Compares IP and access level with the previous attempt.
        /// </summary>
        private bool CheckSameIp(LoginData loginData)
        {
            return _lastLoginData.IP == loginData.IP && _lastLoginData.AccessLevel == loginData.AccessLevel;
        }

        /// <summary>
        /// Compares name, password and active level. Together with CheckSameIp this covers every
        /// LoginData field except Port, ConnectionTimeout and Language.
        /// </summary>
        private bool CheckSameLoginPasword(LoginData loginData)
        {
            return _lastLoginData.Name == loginData.Name && _lastLoginData.Password == loginData.Password && _lastLoginData.ActiveLevel == loginData.ActiveLevel;
        }


        public void LogIn(LoginData loginData, bool isDesktop)
        {
            // Reopens the queue, which the connection-loss handler exits, before the login worker
            // is added.
            _queue.Run();

            if (!_isRunning)
            {
                _isRunning = true;

                // LongRunning asks the scheduler to give this blocking loop its own thread rather
                // than a pool slot.
                _thread = new Task(Run, TaskCreationOptions.LongRunning);
                _thread.Start();
            }

            _queue.Enqueue(new Worker<LoginData, bool>
            {
                work = LogInOwnThread,
                Data1 = loginData,
                Data2 = isDesktop
            });
        }

        public void LogOut()
        {
            // LogOut runs on the caller's thread, not the queue. Setting Disconnected first makes
            // the handler below skip Model.ConnectionLost if it is triggered, and makes an
            // in-flight connect failure return without reporting.
            Model.State = DataModel.PanelState.Disconnected;
            ConnectionManagerInstance.OnConnectionLost();
        }

        public void OnMenuLineClick(int numberOfLine)
        {
            _queue.Enqueue(new Worker<int>
            {
                work = OnMenuLineClickOwnThread,
                Data = numberOfLine
            });
        }

        /// <summary>
        /// Queued so the timeout message reaches the model on the worker loop like other updates.
        /// </summary>
        public void ConnectionTimeout(){
            _queue.Enqueue(new Worker{work = ConnectionTimeoutOwnThread});
        }

        public void OnMenuLineUpdateClick(int numberOfLine, EventArgs.UpdateValueEventArgs args)
        {
            _queue.Enqueue(new Worker<int, EventArgs.UpdateValueEventArgs>
            {
                work = OnMenuLineUpdateClickOwnThread,
                Data1 = numberOfLine,
                Data2 = args
            });
        }

        public void OnSetLanguage(string language)
        {
            _queue.Enqueue(new Worker<string>
            {
                work = OnSetLanguageOwnThread,
                Data = language
            });
        }

        public void OnButtonClick(int numberOfButton, ButtonData.ButtonType type)
        {
            _queue.Enqueue(new Worker<int,ButtonData.ButtonType>
            {
                work = OnButtonClickOwnThread,
                Data1 = numberOfButton,
                Data2 = type
            });
        }

        /// <summary>
        /// Reports the loss to the model unless the state is already Disconnected. It then discards
        /// pending work and exits the queue, and the loop ends after its current item.
        /// </summary>
        void SAL.IConnectionLostHandler.OnConnectionLost()
        {
            if (Model.State != DataModel.PanelState.Disconnected)
            {
                Model.ConnectionLost();
            }

            _queue.RemoveAllItems();
            _queue.Exit();
            _isRunning = false;
        }
    }

    /// <summary>
    /// Connection and credential settings for one login attempt; Commander compares two instances
    /// field by field to decide whether to reconnect.
    /// </summary>
    public class LoginData
    {
        private Protocol.ActiveLevel _activeLevel;

        public string Name { get; set; }
        public string Password { get; set; }
        public string IP { get; set; }
        public int Port { get; set; }
        public int AccessLevel { get; set; }

        public Protocol.ActiveLevel ActiveLevel { 
            get { return _activeLevel;}
            set { _activeLevel = value;}
        }

        public int ConnectionTimeout { get; set; }

        public string Language { get; set; }

        public LoginData()
        {

        }

        /// <summary>
        /// Copies all eight properties.
        /// </summary>
        public LoginData(LoginData newLoginData)
        {
            Name = newLoginData.Name;
            Password = newLoginData.Password;
            IP = newLoginData.IP;
            Port = newLoginData.Port;
            AccessLevel = newLoginData.AccessLevel;
            ActiveLevel = newLoginData.ActiveLevel;
            ConnectionTimeout = newLoginData.ConnectionTimeout;
            Language = newLoginData.Language;
        }

        /// <summary>
        /// Leaves Language null, which skips the language request on login.
        /// </summary>
        public LoginData(string name, string password, string ip, int port, int accessLevel, Protocol.ActiveLevel activeLevel, int connectionTimeout)
        {
            Name = name;
            Password = password;
            IP = ip;
            Port = port;
            AccessLevel = accessLevel;
            ActiveLevel = activeLevel;
            ConnectionTimeout = connectionTimeout;
        }

        public LoginData(string name, string password, string ip, int port, int accessLevel, Protocol.ActiveLevel activeLevel, int connectionTimeout, string language)
        {
            Language = language;
            Name = name;
            Password = password;
            IP = ip;
            Port = port;
            AccessLevel = accessLevel;
            ActiveLevel = activeLevel;
            ConnectionTimeout = connectionTimeout;
        }

        public override string ToString()
        {

            return string.Format("Name: {0}, Password: {1}, IP: {2}, Port: {3}, AccessLevel: {4}, ActiveLevel: {5}, ConnectionTimeout: {6}", Name, Password, IP, Port, AccessLevel, ActiveLevel, ConnectionTimeout);
        }
    }
}
