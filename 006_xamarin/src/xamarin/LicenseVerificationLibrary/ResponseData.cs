namespace LicenseVerificationLibrary
{
    /**
     * The raw license response data returned by the licensing server.
     */
    public class ResponseData
    {
    }
}
