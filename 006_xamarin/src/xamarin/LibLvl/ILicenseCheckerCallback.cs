namespace LibLvl
{
    /**
     * Receives the result of a license check.
     */
    public interface ILicenseCheckerCallback
    {
        /// <summary>
        /// One of the two is called for each license check result.
        /// </summary>
        void Allow();

        void DontAllow();
    }
}
