/*
 * Describes one display control: one of five kinds, a label, a Vardb name for its value and a
 * unit. Min, max and red-zone limits are each given by a nullable number or a Vardb name. Angle
 * and layout flags complete it.
 */
namespace QuavaRel.DiagnosticApp.Core.OperationItems
{
    public class ControlItem
    {

        public enum ControlType
        {
            Text,
            TextValueBox,
            LinearGauge,
            LinearGaugeVertical,
            CircularGauge
        }

        public string Id { get; set; }
        public ControlType TypeOfControl { get; set; }

        public string Label { get; set; }

        public string Vardb { get; set; }

        public string Unit { get; set; }
        /// <summary>
        /// Null means no fixed number is set for that limit; the matching ...Vardb string sits
        /// beside each.
        /// </summary>
        public double? MinValue { get; set; }
        public string MinValueVardb { get; set; }
        public double? MaxValue { get; set; }
        public string MaxValueVardb { get; set; }
        public double? RedZone { get; set; }
        public string RedZoneVardb { get; set; }

        public double? ValueAngle{ get; set; }
        public bool Primary { get; set; }
        public bool NewBlock { get; set; }
    }
}
