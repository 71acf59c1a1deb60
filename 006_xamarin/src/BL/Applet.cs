namespace QuavaRel.MenuProtocol.BL
{
    using System;
    using System.Linq;
    using System.Timers;

    using EventArgs;
    using Interfaces;
    using Threading;
    using Timer = System.Timers.Timer;
    using Protocol;
    using Model;

    /// <summary>
    /// Main class of this project
    /// </summary>
    public class Applet
    {
        /// <summary>
        /// english language code
        /// </summary>
        public static string EnglishLanguage = "en";

        /// <summary>
        /// chinese language code
        /// </summary>
        public static string ChineseLanguage = "zh";

        /// <summary>
        /// languages, which applet supports
        /// </summary>
        public static string[] SupportedLanguages = new string[] { EnglishLanguage, ChineseLanguage };

        /// <summary>
        /// timer, which check login timeout
        /// </summary>
        private readonly Timer _timer = new Timer();

        /// <summary>
        /// commander
        /// </summary>
        private readonly Commander _commander;

        /// <summary>
        /// callback, which tells about success/failed login attempt
        /// </summary>
        private ILoginAccountCallback _callbackLogInAccount;

        /// <summary>
        /// active level, with which applet try to login
        /// </summary>
        private int _activeLevel = 255;

        /// <summary>
        /// language, which app want to use
        /// </summary>
        private string _requestedLanguage;

        /// <summary>
        /// Only the bool constructor sets this; it is passed to the commander on every login.
        /// </summary>
        private bool _isDesktop;

        /// <summary>
        /// objet to lock applet in time of work
        /// </summary>
        private object _lockObj = new object();

        /// <summary>
        /// constructor
        /// </summary>
        public Applet()
        {
            Model = new DataModel();
            _timer.Elapsed += OnTimedEvent;
            _commander = new Commander(Model);
        }

        /// <summary>
        /// constructor
        /// </summary>
        public Applet(bool isDesktop):this()
        {
            _isDesktop = isDesktop;
        }

        /// <summary>
        /// data model, from where UI will gain datas to show
        /// </summary>
        public DataModel Model { get; private set; }


        /// <summary>
        /// set loger, which will be using for errors output
        /// </summary>
        /// <param name="loger">loger</param>
        public static void SetLoger(IApplerLoger loger)
        {
            AppletLogWriter.Loger = loger;
        }

        /// <summary>
        /// try to log in account
        /// </summary>
        /// <param name="name">account name</param>
        /// <param name="password">account password</param>
        /// <param name="ip">controller ip adress</param>
        /// <param name="language">requested language</param>
        /// <param name="port">controller port</param>
        /// <param name="active">active level</param>
        /// <param name="timeout">login timeout in ms</param>
        /// <param name="callback">callback, which will be called if login succeed or failed</param>
        /// <exception cref="System.NullReferenceException">if <paramref name="name"/>, <paramref name="password"/> or <paramref name="ip"/> is null then this exception thrown.</exception>
        /// <exception cref="System.ArgumentException">if <paramref name="timeout"/> less than 1000 then this exception thrown.</exception>
        /// <exception cref="System.ArgumentException">if <paramref name="language"/> are different with "en" and "zh" then this exception thrown.</exception>
        public void LogInAccount(string name, string password, string ip, string language, int port, bool active, int timeout, ILoginAccountCallback callback)
        {
            // Serializes login with the timeout handler and the model refresh handler, which take
            // the same lock.
            lock (_lockObj)
            {
                // 1000 itself is accepted; only values below it throw.
                if (timeout < 1000)
                {
                    throw new System.ArgumentException("Timeout must be greater than 1000");
                }

                if (name == null || password == null || ip == null)
                {
                    throw new System.NullReferenceException();
                }

                // A null language skips the check and is passed on as null.
                if (language != null && !SupportedLanguages.Contains(language))
                {
                    throw new System.ArgumentException("Language is not supported");
                }

                _requestedLanguage = language;

                _callbackLogInAccount = callback;
                // Stop then Start restarts the countdown, so each login attempt gets the full
                // timeout.
                _timer.Interval = timeout;
                _timer.Stop();
                _timer.Start();

                // Removing first keeps a repeated login from subscribing the handler twice;
                // removing an absent handler does nothing.
                Model.RefreshModel -= RefreshHandler;
                Model.RefreshModel += RefreshHandler;

                var act = active ? ActiveLevel.Active : ActiveLevel.Inactive;
                _commander.LogIn(new LoginData(name, password, ip, port, _activeLevel, act, timeout, _requestedLanguage), _isDesktop);
            }
        }

        /// <summary>
        /// close login-in session
        /// </summary>
        public void LogOut()
        {
            // Clearing the callback first makes the timeout handler ignore a tick that arrives
            // during logout.
            _callbackLogInAccount = null;
            _commander.LogOut();
        }

        /// <summary>
        /// send coomand to change menu list
        /// </summary>
        /// <param name="num">line number</param>
        public void OnMenuLineClick(int num)
        {
            _commander.OnMenuLineClick(num);
        }

        /// <summary>
        /// send coomand to update menu
        /// </summary>
        /// <param name="num">line number</param>
        public void OnMenuLineUpdateClick(int num, UpdateValueEventArgs args)
        {
            _commander.OnMenuLineUpdateClick(num, args);
        }

        /// <summary>
        /// send coomand to click on a button
        /// </summary>
        /// <param name="num">button number</param>
        /// <param name="type">enum of button</param>
        public void OnButtonClick(int num, ButtonData.ButtonType type)
        {
            _commander.OnButtonClick(num, type);
        }

        /// <summary>
        /// calls when <see cref="_timer"/> expired
        /// </summary>
        /// <param name="source">source</param>
        /// <param name="e">args</param>
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            // This check runs outside the lock. A callback cleared meanwhile ends in the
            // NullReferenceException that is swallowed below.
            if (_callbackLogInAccount == null)
            {
                return;
            }

            lock (_lockObj)
            {
                // Stopped first so the repeating timer cannot raise a second timeout for the same
                // attempt.
                _timer.Stop();
                Model.UpdateDataLoginResult("Connection timeout");

                try
                {
                    // Only NullReferenceException is swallowed; any other exception from the
                    // callback propagates after the finally block.
                    _callbackLogInAccount.Result(ResultEnum.Failed, "Connection timeout");
                }
                catch (NullReferenceException)
                {
                }
                finally
                {
                    _callbackLogInAccount = null;
                    Model.RefreshModel -= RefreshHandler;
                    // A timed-out attempt also closes the session, not just the callback.
                    LogOut();
                }
            }

        }

        /// <summary>
        /// handle change in model
        /// </summary>
        /// <param name="o">raw</param>
        /// <param name="args">args</param>
        private void RefreshHandler(object o, AppDataEventArgs args)
        {
            // Login results pass even without a callback so the handler still unsubscribes itself.
            // Other events are ignored once no login is pending.
            if (_callbackLogInAccount == null &&
                args.EventType != ModelEventType.LogInFailed &&
                args.EventType != ModelEventType.LogInSucceed)
                return;

            lock (_lockObj)
            {
                switch (args.EventType)
                {
                    //if login failed
                    case ModelEventType.LogInFailed:

                        _timer.Stop();
                        try
                        {
                            // The callback may already be null here; the swallowed exception still
                            // lets the finally block unsubscribe.
                            _callbackLogInAccount.Result(ResultEnum.Failed, args.Message);
                        }
                        catch (NullReferenceException)
                        {
                        }
                        finally
                        {
                            Model.RefreshModel -= RefreshHandler;
                            _callbackLogInAccount = null;
                        }

                        break;

                    //if login succeed
                    case ModelEventType.LogInSucceed:
                        _timer.Stop();

                        try
                        {
                            _callbackLogInAccount.Result(ResultEnum.Succeed, string.Empty);
                        }
                        catch (NullReferenceException)
                        {
                        }
                        finally
                        {
                            Model.RefreshModel -= RefreshHandler;
                            _callbackLogInAccount = null;
                        }

                        break;
                }
            }
        }
    }
}
