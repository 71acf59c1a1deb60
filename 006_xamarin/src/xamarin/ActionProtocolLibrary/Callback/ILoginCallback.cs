using System;
namespace QuavaRel.ActionProtocol.Callback
{
    /// <summary>
    /// Implement this Callback to resolve result of challenge based and plain login request
    /// </summary>
    public interface ILoginCallback
    {
        /// <summary>
        /// Called when a challenge or plain login is accepted.
        /// </summary>
        void LoginSucceeded();

        /// <summary>
        /// Outgoing socket connection task was finished with exception.
        /// </summary>
        /// <param name="message">Message of the exception</param>
        void FailedConnectToController(String message);

        /// <summary>
        /// Login request failed is returned from controller with login status and error message
        /// </summary>
        /// <param name="message">Received message from the controller</param>
        void LoginFailed(String message);
    }
}
