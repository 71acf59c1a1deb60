/*
 * Groups the controls of a fixed panel as a plain array.
 */
namespace QuavaRel.DiagnosticApp.Core.OperationItems
{
    public class FixedPanelItem
    {

        public FixedPanelItem()
        {

        }

        public ControlItem[] ControlItems { get; set; }

    }
}
