namespace QuavaRel.ActionProtocol.Callback
{
    /// <summary>
    /// This callback sends message observer from MessageReceiver or controller is not responding
    /// If reason of the message is wrong format of received data or no bites of data
    /// </summary>
    public interface IInternalConnectionCallback
    {
        /// <summary>
        /// unexpected tells apart losses that were not caused by a requested close.
        /// </summary>
        void ConnectionLost(string message, bool unexpected);
    }
}
