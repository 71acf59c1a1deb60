/*
 * Describes one section: ID, name, a hidden flag and its control array.
 */
namespace QuavaRel.DiagnosticApp.Core.OperationItems
{
    public class SectionItem
    {

        public SectionItem()
        {

        }

        public bool Hidden { get; set; }

        public int ID { get; set; }

        public string Name { get; set; }

        public ControlItem[] ControlItems { get; set; }

    }
}
