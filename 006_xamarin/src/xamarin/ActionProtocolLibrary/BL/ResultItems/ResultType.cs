/*
 * Outcome of a request, from not completed to done or failed.
 */
namespace QuavaRel.ActionProtocol.BL.ResultItems
{
    public enum ResultType
    {
        NotCompleted,
        Done,
        NackError,
        Error,
        Timeout,
    }
}
