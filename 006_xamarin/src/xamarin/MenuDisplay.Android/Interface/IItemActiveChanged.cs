/*
 * Reports an item's active flag change at a position and returns a bool.
 */
using QuavaRel.ActionProtocol.Controller.WP4000ValueObjects;

namespace QuavaRel.DiagnosticApp.Android
{
    public interface IItemActiveChanged
    {
        bool ItemChanged(int position, bool active);
    }
}
