using System;
using Object = Java.Lang.Object;

namespace QuavaRel.DiagnosticApp.Android
{
    public interface ILoginObject
    {
        /// <summary>
        /// Start login process
        /// </summary>
        /// <param name="reconnect">Shows should use relogin method or not</param>
        void Login(bool reconnect);

        /// <summary>
        /// Stop login process, close all connections
        /// </summary>
        void Logout();

        /// <summary>
        /// The last error message
        /// </summary>
        String ErrorMessage { set; get; }

        /// <summary>
        /// Parent tab`s type
        /// </summary>
        DiagnosticTabType TabType { set; get; }

        /// <summary>
        /// Method updates the state of all controllers. It is stored in a LogInObject instance, where also the message is stored, that explain the reason of the state 
        /// </summary>
        void UpdateState(bool sendCallback);

        /// <summary>
        /// Return state of current LogInObject instance
        /// </summary>
        LoginObjectState State { get; }

        /// <summary>
        /// Takes the same sendCallback flag as UpdateState.
        /// </summary>
        void SetConnectionsNumber(int number, bool sendCallback);
    }
}
