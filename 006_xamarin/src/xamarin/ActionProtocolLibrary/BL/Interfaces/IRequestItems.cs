/*
 * Looks up a request item by its id.
 */
using QuavaRel.ActionProtocol.BL.RequestItems;

namespace QuavaRel.ActionProtocol.BL.Interfaces
{
    internal interface IRequestItems
    {
        RequestItem GetRequest(int id);
    }
}
