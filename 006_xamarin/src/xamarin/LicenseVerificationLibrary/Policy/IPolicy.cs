namespace LicenseVerificationLibrary.Policy
{
    /// <summary>
    /// AllowAccess answers from the responses given to ProcessServerResponse.
    /// </summary>
    public interface IPolicy
    {
        /**
         * Process Response from Server.
         *
         * @param response the result from validating the server response
         * @param rawData the raw server response data
         */
        void ProcessServerResponse(PolicyServerResponse response, ResponseData rawData);

        /**
         * Check if the user should be allowed access to the application.
         */
        bool AllowAccess();
    }
}
