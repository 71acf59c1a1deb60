namespace LicenseVerificationLibrary
{
    /**
     * Callback class.
     * The library conducts a license check and asynchronously reports the
     * result to the application.
     */
    public interface ILicenseCheckerCallback
    {
        /// <summary>
        /// Both outcomes carry a PolicyServerResponse reason. ApplicationError means the check
        /// could not run.
        /// </summary>
        void Allow(PolicyServerResponse reason);

        /**
         * The application is not licensed to the user.
         */
        void DontAllow(PolicyServerResponse reason);

        /**
         * Error in application code. The library cannot continue to operate.
         *
         * @param errorCode informal error code indicating the problem.
         */
        void ApplicationError(CallbackErrorCode errorCode);
    }
}
