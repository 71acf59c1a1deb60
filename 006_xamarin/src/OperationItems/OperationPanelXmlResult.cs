/*
 * Bundles a parsed header and layout from the constructor; IsEqualToCached is not set there and
 * stays false until assigned.
 */
namespace QuavaRel.DiagnosticApp.Core.OperationItems
{
    public class OperationPanelXmlResult
    {
        public OperationPanelXmlResult(HeaderItem header, LayoutItem layout)
        {
            Header = header;
            Layout = layout;
        }
        // Хедер операционки
        public HeaderItem Header { get; set; }
        // Компонеты операционки
        public LayoutItem Layout { get; set; }

        public bool IsEqualToCached { get; set; }
    }
}
