using QuavaRel.DiagnosticApp.Core.Singletons;
using QuavaRel.DiagnosticApp.Core.CacheManagers;
using QuavaRel.DiagnosticApp.Core.Services.Action;

namespace QuavaRel.DiagnosticApp.CoreShared.Singletons
{
    /// <summary>
    /// Singleton
    /// </summary>
    public class SessionHodler
    {
        /// <summary>
        /// NewSession swaps in a fresh instance, so a SessionInstance reference held across
        /// sessions goes stale.
        /// </summary>
        private static SessionHodler _sessionInstance = new SessionHodler();

        private SessionHodler()
        {
            // ChartSessionInfo reads CommonSingleton in its constructor, so the first access to
            // this class needs Init to have run.
            OperationInfo = new OperationSessionInfo();
            ChartInfo = new ChartSessionInfo();
        }

        /// <summary>
        /// Gets or sets the test chart.
        /// </summary>
        /// <value>The chart info.</value>
        public ChartSessionInfo ChartInfo { get; set; }

		/// <summary>
		/// Gets or sets the operation information.
		/// </summary>
        /// <value>The operation info.</value>
		public OperationSessionInfo OperationInfo { get; set; }

        /// <summary>
        /// Gets the session instance.
        /// </summary>
        /// <value>The session instance.</value>
        public static SessionHodler SessionInstance
        {
            get
            {
                return _sessionInstance;
            }
        }

		/// <summary>
		/// Clear this instance.
		/// </summary>
		public void Clear()
		{
			ChartInfo.Close();
			OperationInfo.Close();
		}

		/// <summary>
        /// Closes the current session and starts a new one.
		/// </summary>
		public static void NewSession()
		{
			// The old sessions are closed before being replaced, so their services do not outlive
			// them.
			_sessionInstance.Clear();
			_sessionInstance = new SessionHodler();
		}
    }
}
