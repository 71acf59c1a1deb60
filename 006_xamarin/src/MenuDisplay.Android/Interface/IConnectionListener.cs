namespace QuavaRel.DiagnosticApp.Android
{
    /// <summary>
    /// Interface for listening for network connection change. If Connected() has not been called, execute NotConnected()
    /// </summary>
    public interface IConnectionListener
    {
        /// <summary>
        /// Neither method takes arguments, so the network state is given by which one is called.
        /// </summary>
        void Connected();
        void NotConnected();
    }
}
