/*
 * Removes the request with the given id.
 */
namespace QuavaRel.ActionProtocol.BL.Interfaces
{
    public interface IRequestRemover
    {
        void RemoveRequest(int id);
    }
}
