/*
 * Holds header data: version, description, date, CRC text and the fixed-panel type, which the
 * constructor sets to None.
 */
using System;
using QuavaRel.DiagnosticApp.OperationItems;

namespace QuavaRel.DiagnosticApp.Core.OperationItems
{
    public class HeaderItem
    {
        public HeaderItem()
        {
            TypeOfFixedPanel = FixedPanelType.None;
        }
  
        public string Version { get; set; }

        public FixedPanelType TypeOfFixedPanel { get; set; }
        public string Description { get; set; }
        public string Date { get; set; }
        public string Crc { get; set; }
    }
}
