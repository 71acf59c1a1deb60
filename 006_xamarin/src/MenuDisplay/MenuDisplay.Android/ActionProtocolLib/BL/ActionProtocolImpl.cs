/*
 * Keeps one login session to a controller and a table of outstanding requests, where each
 * request's index in the table is its id. Login and PlainLogin set the state to LoggingIn, start a
 * timeout timer, store the login request at slot 0 and hand it to Commander. The outcome arrives
 * through the ILoginCallback methods, ConnectionLost or the timer. Each of these takes the stored
 * user callback under _lockLoginTimeout and clears it, so at most one of them reports to it. Once
 * LoggedIn, the request methods allocate ids, store items and pass them to Commander. Every logout
 * resets the id generator, empties the table and shuts Commander down.
 */
using QuavaRel.ActionProtocol.BL.Interfaces;
using QuavaRel.ActionProtocol.Callback;
using System;
using System.Collections.Generic;
using QuavaRel.ActionProtocol.BL.RequestItems;
using QuavaRel.ActionProtocol.Exceptions;
using QuavaRel.ActionProtocol.Extensions;
using QuavaRel.ActionProtocol.Helpers.Generators;
using QuavaRel.ActionProtocol.Loger;
using QuavaRel.ActionProtocol.Protocol.MessagePackets.VariableObjects;
using Timer = System.Timers.Timer;

namespace QuavaRel.ActionProtocol.BL
{
    /// <summary>
    /// Commander receives this object as its login callback on each login call, so state and the
    /// request table are updated before the user's own callbacks hear of a result.
    /// </summary>
    public class ActionProtocolImpl : IRequestItems, ILoginCallback, IRequestRemover, IInternalConnectionCallback
    {
        #region public constructors

        /// <summary>
        /// The logger goes into the static Log field, so the most recently constructed instance's
        /// logger is used by every class writing through ActionProtocolImpl.Log. The field
        /// initializer has already set MaxRequestId to 255 before this body runs; non-desktop
        /// instances lower it to 80 before the id generator is built from it.
        /// </summary>
        public ActionProtocolImpl(ILoger loger, bool isDesktop)
        {
            if (loger == null)
            {
                throw new NullReferenceException("Loger can not be null");
            }

            IsDesktop = isDesktop;
            if (!IsDesktop)
            {
                MaxRequestId = 80;
            }

            Log = loger;
            CurrentState = ActionProtocolConnectionState.NotConnected;
            _commander = new Commander(this);
            _requestIdGenerator = new IdGeneratorMaxValue(MaxRequestId, true);
            _requestItems = new List<RequestItem>();
            // The timer is only armed by Login and PlainLogin; its handler turns a login still
            // pending when it fires into a failure.
            _timer.Elapsed += OnTimedEvent;
        }

        #endregion

        #region public properties

        public ActionProtocolConnectionState CurrentState
        {
            // CompareExchange with 0 and 0 changes nothing and returns the current value, giving
            // an atomic read of the enum stored as an int.
            get { return (ActionProtocolConnectionState)System.Threading.Interlocked.CompareExchange(ref _state, 0, 0); }
            internal set { System.Threading.Interlocked.Exchange(ref _state, (int)value); }
        }

        public bool IsDesktop { get; set; }

        #endregion

        #region implementation of IRequestItems

        /// <summary>
        /// Returns null both for ids outside the table and for slots that RemoveRequest has set to
        /// null.
        /// </summary>
        public RequestItem GetRequest(int id)
        {
            lock (_lockRequestsObj)
            {
                if (id < _requestItems.Count && id >= 0)
                {
                    return _requestItems[id];
                }
                else
                {
                    return null;
                }
            }
        }

        #endregion

        #region public methods

        public void PlainLogin(string login, string password, string ip, int port, ILoginCallback loginCallback, int timeout = STANDART_TIMEOUT)
        {
            // The whole login sequence runs under _lockLoginTimeout, so it cannot interleave with
            // the login callbacks, the timer handler or LogOut.
            lock (_lockLoginTimeout)
            {
                PlainLoginRequestData newLoginData = new PlainLoginRequestData(login, password, port, ip);
                if (CurrentState == ActionProtocolConnectionState.LoggedIn)
                {
                    // Only the last PlainLogin data is compared. Login sets that field to null, so
                    // switching from Login to PlainLogin always logs in again. On a match the
                    // caller's callback is answered at once on this thread, while the lock is
                    // held, and the timer is not touched.
                    if (CheckLoginDataIfEqual(newLoginData))
                    {
                        //we are logged in with the same login data. No need to relogin
                        loginCallback.LoginSucceeded();
                        _userLoginCallback = null;
                        return;
                    }
                    //log out previous session before login with new login data
                    LogoutPrivate(fromConnectionManager: false, needToLock: false);
                }
                else if (CurrentState == ActionProtocolConnectionState.LoggingIn)
                {
                    //stop previous login ckeck because of the parameters was changed
                    LogoutPrivate(fromConnectionManager: false, needToLock: false);
                }
                // Interval is in milliseconds, 30000 by default. Stopping before Start makes a
                // countdown left from an earlier login begin again from the full interval.
                _timer.Interval = timeout;
                _timer.Stop();
                _timer.Start();
                CurrentState = ActionProtocolConnectionState.LoggingIn;
                _userLoginCallback = loginCallback;
                _lastLoginRequsetData = null;
                _lastPlainLoginRequsetData = newLoginData;
                // After a logout the table is empty, so AddRequestItem(0, …) appends because 0
                // equals Count; otherwise it overwrites slot 0.
                AddRequestItem(0, new RequestItem(0, RequestType.PlainLogin, null, _lastPlainLoginRequsetData, this));
                // One id is drawn from the generator right after the login item takes slot 0;
                // NewRequest later draws its ids from the same generator.
                _requestIdGenerator.GenerateId();
                // Commander gets a fresh data object rather than the one kept for comparison, and
                // this instance as the callback that will receive the outcome.
                _commander.PlainLogin(new PlainLoginRequestData(login, password, port, ip), this);
            }
        }

        public void Login(string login, string password, string ip, int port, ushort manufacturer,
            uint haspSerialNumber, ILoginCallback loginCallback, int timeout = STANDART_TIMEOUT)
        {
            // Same sequence as PlainLogin, but the data is compared and stored as
            // LoginRequestData, which also carries manufacturer and haspSerialNumber. The
            // PlainLogin data is cleared, so a later PlainLogin cannot match.
            lock (_lockLoginTimeout)
            {
                LoginRequestData newLoginData = new LoginRequestData(login, password, port, ip, manufacturer, haspSerialNumber, this);
                if (CurrentState == ActionProtocolConnectionState.LoggedIn)
                {
                    if (CheckLoginDataIfEqual(newLoginData))
                    {
                        //we are logged in with the same login data. No need to relogin
                        loginCallback.LoginSucceeded();
                        _userLoginCallback = null;
                        return;
                    }
                    //log out previous session before login with new login data
                    LogoutPrivate(fromConnectionManager: false, needToLock: false);
                }
                else if (CurrentState == ActionProtocolConnectionState.LoggingIn)
                {
                    //stop previous login ckeck because of the parameters was changed
                    LogoutPrivate(fromConnectionManager: false, needToLock: false);
                }
                _timer.Interval = timeout;
                _timer.Stop();
                _timer.Start();
                CurrentState = ActionProtocolConnectionState.LoggingIn;
                _userLoginCallback = loginCallback;
                _lastPlainLoginRequsetData = null;
                _lastLoginRequsetData = newLoginData;
                AddRequestItem(0, new RequestItem(0, RequestType.Login, null, _lastLoginRequsetData, this));
                _requestIdGenerator.GenerateId();
                _commander.Login(
                    new LoginRequestData(login, password, port, ip, manufacturer, haspSerialNumber, this), this);
            }
        }

        /// <summary>
        /// Returns -1 without sending anything unless the state is LoggedIn; otherwise the returned
        /// id is the table slot of the new request.
        /// </summary>
        public int GetVarDbRequest(string[] varDbNames, IResultCallback callback)
        {
            if (CheckLoggedIn())
            {
                return -1;
            }
            return NewRequest(RequestType.GetVardb, new GetVarDBsRequestData(varDbNames), callback);
        }
        
        /// <summary>
        /// Same -1 rule as GetVarDbRequest; this request's data also receives the Commander.
        /// </summary>
        public int GetListRequest(string name, string filter, IResultCallback callback)
        {
            if (CheckLoggedIn())
            {
                return -1;
            }
            return NewRequest(RequestType.ListRequest,
                new GetListRequestData(name, filter, this._commander), callback);
        }

        public int SetVardbRequest(VariableObjectType1 variable, string namespace1, IResultCallback callback)
        {
            if (CheckLoggedIn())
            {
                return -1;
            }
            
            return NewRequest(RequestType.SetData, new SetVardbRequestData(namespace1, variable), callback);
        }

        /// <summary>
        /// Takes _lockLoginTimeout itself. A login still pending is dropped without its callback
        /// being notified, because LogoutWithoutLock clears that callback.
        /// </summary>
        public void LogOut()
        {
            LogoutPrivate(fromConnectionManager: false, needToLock: true);
        }

        public void SetConnectionCallback(IConnectionCallback callback)
        {
            lock (_lockLoginTimeout)
            {
                _userConnectionCallback = callback;
            }
        }

        /// <summary>
        /// Frees the slot by setting it to null rather than removing it, so the remaining items
        /// keep an index equal to their id. An id outside the table makes the List indexer throw
        /// ArgumentOutOfRangeException, which is ignored.
        /// </summary>
        public void RemoveRequest(int id)
        {
            lock (_lockRequestsObj)
            {
                try
                {
                    _requestItems[id] = null;
                }
                catch (IndexOutOfRangeException)
                {
                    // do nothing if incecorrect index is passed 
                }
                catch (ArgumentOutOfRangeException)
                {
                    // do nothing if incecorrect index is passed 
                }
            }
        }

        #endregion

        #region implementation of the interface ILoginCallback

        /// <summary>
        /// Stops the timer and takes the stored callback under the lock, then calls it after
        /// releasing the lock. If the timer or a failure already took it, the user hears nothing
        /// more.
        /// </summary>
        void ILoginCallback.LoginSucceeded()
        {
            ILoginCallback userLoginCallback;
            lock (_lockLoginTimeout)
            {
                _timer.Stop();
                CurrentState = ActionProtocolConnectionState.LoggedIn;
                userLoginCallback = _userLoginCallback;
                _userLoginCallback = null;
            }
            if (userLoginCallback != null)
            {
                userLoginCallback.LoginSucceeded();
            }
        }

        /// <summary>
        /// LogoutPrivate is called without relocking because _lockLoginTimeout is already held
        /// here.
        /// </summary>
        void ILoginCallback.FailedConnectToController(string message)
        {
            ILoginCallback userLoginCallback;
            lock (_lockLoginTimeout)
            {
                CurrentState = ActionProtocolConnectionState.NotConnected;
                userLoginCallback = _userLoginCallback;
                _userLoginCallback = null;
                LogoutPrivate(fromConnectionManager: false, needToLock: false);
            }
            if (userLoginCallback != null)
            {
                userLoginCallback.FailedConnectToController(message);
            }
        }

        /// <summary>
        /// Same as FailedConnectToController, but for a rejected login; the message is passed
        /// through unchanged.
        /// </summary>
        void ILoginCallback.LoginFailed(string message)
        {
            ILoginCallback userLoginCallback;
            lock (_lockLoginTimeout)
            {
                CurrentState = ActionProtocolConnectionState.NotConnected;
                userLoginCallback = _userLoginCallback;
                _userLoginCallback = null;
                LogoutPrivate(fromConnectionManager: false, needToLock: false);
            }
            if (userLoginCallback != null)
            {
                userLoginCallback.LoginFailed(message);
            }
        }

        #endregion

        #region implementation of the interface IInternalConnectionCallback

        /// <summary>
        /// The state is checked outside the lock. During LoggingIn a lost connection is reported as
        /// a failed login with a fixed message. In any other state it logs out with
        /// fromConnectionManager true, and the user's connection callback hears of it only when
        /// unexpectedLogout is true.
        /// </summary>
        public void ConnectionLost(string message, bool unexpectedLogout)
        {
            if (CurrentState == ActionProtocolConnectionState.LoggingIn)
            {
                ILoginCallback userLoginCallback;
                lock (_lockLoginTimeout)
                {
                    // Null means the timer, a login result or a logout has already handled this
                    // login, so nothing is repeated.
                    if (_userLoginCallback == null)
                    {
                        return;
                    }
                    _timer.Stop();
                    userLoginCallback = _userLoginCallback;
                    _userLoginCallback = null;
                    LogoutPrivate(fromConnectionManager: false, needToLock: false);
                }
                if (userLoginCallback != null)
                {
                    userLoginCallback.LoginFailed("Connection failed");
                }
            }
            else
            {
                LogoutPrivate(fromConnectionManager: true, needToLock: true);
                if (unexpectedLogout)
                {
                    // Read once into a local, so a concurrent SetConnectionCallback cannot change
                    // it between the null check and the call.
                    IConnectionCallback userConnectionCallback = _userConnectionCallback;
                    if (userConnectionCallback != null)
                    {
                        userConnectionCallback.ConnectionLost(message);
                    }
                }
            }
        }

        #endregion

        #region internal methods

        /// <summary>
        /// Allocates an id and stores the item under _lockRequestsObj, then sends it through
        /// Commander outside the lock. On desktop the generator is asked again while the drawn id
        /// points to an occupied slot. For example, with slots 1 and 2 in use and the generator
        /// yielding 1, 2, 3, the request gets 3. An id at or past the end of the table ends the
        /// loop; AddRequestItem appends it only when it equals Count. Non-desktop takes the
        /// generator's id as is, overwriting any item in that slot.
        /// </summary>
        internal int NewRequest(RequestType requestType, ISpecificRequestData requestData, IResultCallback callback)
        {
            RequestItem requestItem = null;
            int id;
            lock (_lockRequestsObj)
            {
                if (IsDesktop)
                {
                    do
                    {
                        id = _requestIdGenerator.GenerateId();
                    } while ((id < _requestItems.Count && _requestItems[id] != null) && id <= _requestIdGenerator.MaxValue);
                }
                else
                {
                    id = _requestIdGenerator.GenerateId();
                }
                requestItem = new RequestItem(id, requestType, callback, requestData, this);
                AddRequestItem(id, requestItem);
            }
            _commander.MakeRequest(requestItem);
            return id;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Overwrites an existing slot, appends when id equals Count, and throws for anything else.
        /// With 3 items, id 2 replaces, id 3 appends, and id 5 or -1 throws "Wrong request id". The
        /// log line reads item.TypeOfRequest, so item must not be null.
        /// </summary>
        private void AddRequestItem(int id, RequestItem item)
        {
            lock (_lockRequestsObj)
            {
                if (id < _requestItems.Count && id >= 0)
                {
                    _requestItems[id] = item;
                }
                else if (id == _requestItems.Count)
                {
                    _requestItems.Add(item);
                }
                else
                {
                    throw new Exception("Wrong request id");
                }
            }
            Log.Debug(LogStringBuilder.NewRequest((item.TypeOfRequest).ConvertToString()));
        }

        /// <summary>
        /// Returns true when the state is anything other than LoggedIn; the request methods treat
        /// true as the reason to return -1.
        /// </summary>
        private bool CheckLoggedIn()
        {
            if (CurrentState != ActionProtocolConnectionState.LoggedIn)
            {
                return true;
            }
            return false;
        }

        private void ClearRequests()
        {
            lock (_lockRequestsObj)
            {
                _requestItems.Clear();
            }
        }

        /// <summary>
        /// No stored data means no match, so the first login always proceeds. Otherwise it compares
        /// every field, including the password, with string and value equality.
        /// </summary>
        private bool CheckLoginDataIfEqual(PlainLoginRequestData newData)
        {
            if (_lastPlainLoginRequsetData == null)
            {
                return false;
            }
            return newData.Ip == _lastPlainLoginRequsetData.Ip &&
                   newData.Login == _lastPlainLoginRequsetData.Login &&
                   newData.Password == _lastPlainLoginRequsetData.Password &&
                   newData.Port == _lastPlainLoginRequsetData.Port;
        }

        private bool CheckLoginDataIfEqual(LoginRequestData newData)
        {
            if (_lastLoginRequsetData == null)
            {
                return false;
            }
            return newData.Ip == _lastLoginRequsetData.Ip &&
                   newData.Login == _lastLoginRequsetData.Login &&
                   newData.Password == _lastLoginRequsetData.Password &&
                   newData.Port == _lastLoginRequsetData.Port &&
                   newData.Manufacturer == _lastLoginRequsetData.Manufacturer &&
                   newData.HaspSerialNumber == _lastLoginRequsetData.HaspSerialNumber;
        }

        #endregion

        #region timer

        /// <summary>
        /// Runs on a timer thread when a login has not finished within the interval. A null
        /// callback means the result already arrived, so the tick is ignored. Otherwise the session
        /// is shut down and the user gets LoginFailed with TimeoutMessage after the lock is
        /// released.
        /// </summary>
        private void OnTimedEvent(object source, System.Timers.ElapsedEventArgs e)
        {
            ILoginCallback userLoginCallback;
            lock (_lockLoginTimeout)
            {
                if (_userLoginCallback == null)
                {
                    return;
                }
                _timer.Stop();
                userLoginCallback = _userLoginCallback;
                _userLoginCallback = null;
                //try to logout controller if we are not logged in
                LogoutPrivate(fromConnectionManager: false, needToLock: false);
            }
            if (userLoginCallback != null)
            {
                userLoginCallback.LoginFailed(TimeoutMessage);
            }
        }

        #endregion

        /// <summary>
        /// Callers already inside _lockLoginTimeout pass needToLock false; LogOut and the non-login
        /// branch of ConnectionLost pass true.
        /// </summary>
        private void LogoutPrivate(bool fromConnectionManager, bool needToLock)
        {
            if (needToLock)
            {
                lock (_lockLoginTimeout)
                {
                    LogoutWithoutLock(fromConnectionManager);
                }
            }
            else
            {
                LogoutWithoutLock(fromConnectionManager);
            }
        }

        /// <summary>
        /// Clears the pending login callback, so a later timer tick finds nothing to report.
        /// Resetting the generator and emptying the table lets the next login place its item at
        /// slot 0 by appending. fromConnectionManager is passed on to Commander.ShutDown.
        /// </summary>
        private void LogoutWithoutLock(bool fromConnectionManager)
        {
            _userLoginCallback = null;
            _timer.Stop();
            CurrentState = ActionProtocolConnectionState.NotConnected;
            _requestIdGenerator.Reset();
            ClearRequests();
            _commander.ShutDown(fromConnectionManager);
        }

        /// <summary>
        /// Static, so shared by all instances; it is the message OnTimedEvent passes to
        /// LoginFailed.
        /// </summary>
        public static string TimeoutMessage = "Timeout";
        private int _state;
        public static ILoger Log;
        private IIdGenerator _requestIdGenerator;

        private ILoginCallback _userLoginCallback;
        private Commander _commander;
        private IConnectionCallback _userConnectionCallback;
        private PlainLoginRequestData _lastPlainLoginRequsetData;
        private LoginRequestData _lastLoginRequsetData;

        private readonly Timer _timer = new Timer();

        private List<RequestItem> _requestItems;
        /// <summary>
        /// Read once by the constructor to size the id generator; changing it later has no effect
        /// on an existing instance.
        /// </summary>
        public int MaxRequestId = 255;

        private object _lockRequestsObj = new object();
        private object _lockLoginTimeout = new object();

        public const int STANDART_TIMEOUT = 30000;
    }
}
