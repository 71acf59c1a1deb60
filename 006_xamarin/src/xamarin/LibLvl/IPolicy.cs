/*
 * Decides on access from processed license server responses.
 */
namespace LibLvl
{
    public interface IPolicy
    {
        bool AllowAccess();

        void ProcessServerResponse(int policyServerResponse, ResponseData rawData);
    }
}
