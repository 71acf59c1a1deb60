/*
 * Holds the menu panel's data for the UI (menu lines, buttons, status, login result and connection
 * state) and reports changes through RefreshModel, tagging each AppDataEventArgs with a
 * ModelEventType. The internal update methods store their data first and then raise the event, so
 * handlers read the new values. State reads and writes each take their own lock, while a second
 * lock makes the Connected to LoggedIn step in LogInSucceed and the failure check in
 * UpdateDataLoginResult exclusive. A full line update from UpdateDataAllLines is what moves a
 * Connected panel to LoggedIn.
 */
using System;
using System.Threading;
using QuavaRel.MenuProtocol.BL.Protocol;
using QuavaRel.MenuProtocol.EventArgs;
using QuavaRel.MenuProtocol.Extensions;

namespace QuavaRel.MenuProtocol.BL.Model
{


    /// <summary>
    /// Warning! This class IS thread safe
    /// </summary>
    public class DataModel
    {
        /// <summary>
        /// Guards only _state, through the State property.
        /// </summary>
        private readonly object _lockObjectPanelState = new Object();
        /// <summary>
        /// Held by LogInSucceed and UpdateDataLoginResult so a login success and a login failure
        /// cannot act on the same state at once.
        /// </summary>
        private readonly object _lockObjectLogin = new object();
        private PanelState _state;

        /// <summary>
        /// Single channel for model changes; subscribers switch on the event type. UnBind clears
        /// it.
        /// </summary>
        public event EventHandler<AppDataEventArgs> RefreshModel;

        /// <summary>
        /// Result of Login request
        /// </summary>
        public string LogInResult { get; private set; }

        /// <summary>
        /// Replaced as a whole by UpdateDataAllLines; SwapOneLine replaces one entry inside the
        /// same array.
        /// </summary>
        public MenuLineData[] MenuLines { get; private set; }

        /// <summary>
        /// Set by InitStandartButtons without raising an event, unlike UserButtons, which
        /// UpdateDataButtons sets and announces with RefreshButtons.
        /// </summary>
        public ButtonData[] Buttons { get; private set; }
        public ButtonData[] UserButtons { get; private set; }

        public int PanelID { get; set; }

        #region State

        public enum PanelState
        {
            Connecting,
            Connected,
            LoggedIn,
            Disconnected,
        }
        /// <summary>
        /// Each get and set locks on its own, so a read followed by a write is not one step; code
        /// that must check and then change the state also holds _lockObjectLogin.
        /// </summary>
        public PanelState State
        {
            get
            {
                lock (_lockObjectPanelState)
                {
                    return _state;
                }
            }
            set
            {
                lock (_lockObjectPanelState)
                {
                    _state = value;
                }
            }
        }
        #endregion

        public string Status { get; private set; }
        public void InitStandartButtons(ButtonData[] buttons)
        {
            Buttons = buttons;
        }

        #region Package internal methods

        /// <summary>
        /// With no subscriber the event is skipped; otherwise the SafeInvoke extension delivers it.
        /// </summary>
        internal void RaiseEvent(AppDataEventArgs args)
        {
            if (RefreshModel != null)
                RefreshModel.SafeInvoke(this, args);
        }

        /// <summary>
        /// Sets Disconnected before raising ConnectionLost so handlers already see the new state.
        /// </summary>
        internal void ConnectionLost()
        {
            // c-tor or reconnect
            State = PanelState.Disconnected;
            RaiseEvent(new AppDataEventArgs(ModelEventType.ConnectionLost));
        }

        /// <summary>
        /// Checks Connected once outside the lock and again inside it, so of two threads arriving
        /// together only one sets LoggedIn and raises the event. In any other state it raises
        /// LogInSucceed without touching State; for example a second call while LoggedIn just
        /// repeats the event.
        /// </summary>
        internal void LogInSucceed()
        {
            if (State == PanelState.Connected)
            {
                lock (_lockObjectLogin)
                {
                    if (State == PanelState.Connected)
                    {
                        // c-tor or after connection lost
                        State = PanelState.LoggedIn;
                        RaiseEvent(new AppDataEventArgs(ModelEventType.LogInSucceed));
                    }
                }
            }
            else
            {
                // maybe after setLanguage
                RaiseEvent(new AppDataEventArgs(ModelEventType.LogInSucceed));
            }
        }

        /// <summary>
        /// Drops every subscriber, after which RaiseEvent does nothing.
        /// </summary>
        internal void UnBind()
        {
            RefreshModel = null;
        }


        /// <summary>
        /// A null array throws NullReferenceException before anything is stored.
        /// </summary>
        internal void UpdateDataButtons(ButtonData[] buttonsData)
        {
            if (buttonsData == null)
                throw new NullReferenceException();

            UserButtons = buttonsData;
            RaiseEvent(new AppDataEventArgs(ModelEventType.RefreshButtons));

        }
        /// <summary>
        /// Throws NullReferenceException on null. After storing the lines it calls LogInSucceed, so
        /// handlers get LogInSucceed first and RefreshAllLines second.
        /// </summary>
        internal void UpdateDataAllLines(MenuLineData[] lines)
        {
            if (lines == null)
                throw new NullReferenceException();

            MenuLines = lines;
            LogInSucceed();

            RaiseEvent(new AppDataEventArgs(ModelEventType.RefreshAllLines, lines));
        }

        /// <summary>
        /// If the panel is already LoggedIn the message is ignored and LogInResult keeps its old
        /// value. Otherwise ConnectionLost runs first, setting Disconnected and raising its event,
        /// and only then is LogInResult stored and LogInFailed raised with the message.
        /// </summary>
        internal void UpdateDataLoginResult(string msg)
        {
            lock (_lockObjectLogin)
            {
                if (State != PanelState.LoggedIn)
                {
                    //error log in
                    ConnectionLost();
                    LogInResult = msg;
                    RaiseEvent(new AppDataEventArgs(ModelEventType.LogInFailed, msg));
                }
            }
        }

        /// <summary>
        /// Puts line at index number and returns the line it replaced. The full memory barrier
        /// keeps the read of MenuLines from moving ahead of earlier memory operations on this
        /// thread. An index outside the array throws IndexOutOfRangeException.
        /// </summary>
        internal MenuLineData SwapOneLine(int number, MenuLineData line)
        {
            Thread.MemoryBarrier();
            MenuLineData current = MenuLines[number];
            MenuLines[number] = line;
            return current;
        }

        /// <summary>
        /// Raises UpdateValueException carrying the given message text.
        /// </summary>
        internal void UpdateWithValueParsingExceptionMessage(string message)
        {
            RaiseEvent(new AppDataEventArgs(ModelEventType.UpdateValueException, message));
        }

        /// <summary>
        /// Reads from the passed array, not MenuLines, and raises RefreshOneLine only when that
        /// entry is non-null, with its Value as the message; for example number 3 with lines[3]
        /// null raises nothing.
        /// </summary>
        internal void UpdateOneLine(int number, MenuLineData[] lines)
        {
            if (lines[number] != null)
                RaiseEvent(new AppDataEventArgs(ModelEventType.RefreshOneLine, number, lines[number].Value, lines));

        }

        /// <summary>
        /// Wraps the languages in SetLanguageResultEventArgs, carried as InnerEventArgs.
        /// </summary>
        internal void UpdateSetLanguageResult(string defaultLanguage, string[] optionalLanguages)
        {
            RaiseEvent(new AppDataEventArgs(ModelEventType.SetLanguageResult, new SetLanguageResultEventArgs(defaultLanguage, optionalLanguages)));
        }
        /// <summary>
        /// Stores the status before raising RefreshStatus.
        /// </summary>
        internal void UpdateDataStatus(string st)
        {
            Status = st;
            RaiseEvent(new AppDataEventArgs(ModelEventType.RefreshStatus, st));
        }

        #endregion
    }
}
