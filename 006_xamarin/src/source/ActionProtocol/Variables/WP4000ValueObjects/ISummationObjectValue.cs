/*
 * Declares an empty class with no members and no base type beyond object.
 */
namespace QuavaRel.ActionProtocol.Controller.WP4000ValueObjects
{
    class ISummationObjectValue
    {
    }
}
