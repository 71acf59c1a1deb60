/*
 * Declares an empty class with no fields, properties or methods.
 */
namespace QuavaRel.DiagnosticApp.Core.OperationItems
{
    public class BodyItem
    {
    }
}
