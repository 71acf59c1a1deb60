namespace QuavaRel.ActionProtocol.BL
{
    /// <summary>
    /// State of current action protocol object
    /// </summary>
    public enum ActionProtocolConnectionState
    {
        /// <summary>
        /// NotConnected is zero, so a default-initialized field reads as not connected.
        /// </summary>
        NotConnected = 0,
        LoggingIn = 1,
        LoggedIn = 2,
    }
}
