/*
 * Wraps the array of user sections as a single object.
 */
namespace QuavaRel.DiagnosticApp.Core.OperationItems
{
    public class UserSectionsItem
    {
        public SectionItem[] SectionItems { get; set; }
    }
}
