/*
 * Pairs a fixed panel with the user sections of a layout.
 */
namespace QuavaRel.DiagnosticApp.Core.OperationItems
{
    public class LayoutItem
    {

        public FixedPanelItem FixedPanel { get; set; }
        public UserSectionsItem UserItems { get; set; }

    }
}
