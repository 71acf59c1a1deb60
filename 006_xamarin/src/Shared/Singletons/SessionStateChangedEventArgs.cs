namespace QuavaRel.DiagnosticApp.CoreShared.Singletons
{
    /// <summary>
    /// Session state changed event arguments.
    /// </summary>
    public class SessionStateChangedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuavaRel.DiagnosticApp.CoreShared.Singletons.SessionStateChangedEventArgs"/> class.
        /// </summary>
        /// <param name="sessionInfo">Session info.</param>
        /// <param name="justLoaded">If set to <c>true</c> just loaded.</param>
        public SessionStateChangedEventArgs(object sessionInfo, bool justLoaded)
        {
            // SessionInfo is typed as object so any session kind can be carried. Receivers must
            // know the concrete type.
            SessionInfo = sessionInfo;
            // ChartSessionInfo sets this to true only when loading has just finished.
            JustLoaded = justLoaded;
        }

        /// <summary>
        /// Gets the session info.
        /// </summary>
        /// <value>The session info.</value>
        public object SessionInfo
        {
            get; private set;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is just loaded.
        /// </summary>
        /// <value><c>true</c> if this instance is just loaded; otherwise, <c>false</c>.</value>
        public bool JustLoaded
        {
            get; private set;
        }
    }
}
