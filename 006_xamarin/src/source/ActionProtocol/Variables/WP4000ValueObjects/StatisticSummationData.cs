/*
 * Immutable minimum, maximum and sum statistics with a count and a timestamp, tagged
 * StatisticSummation for the shared interface.
 */
namespace QuavaRel.ActionProtocol.Controller.WP4000ValueObjects
{
    class StatisticSummationData : IVariableObjectSummationData
    {
        public StatisticSummationData(double minVal, double maxVal, double sumVal, long countVal, long timestamp)
        {
            MinValue = minVal;
            MaxValue = maxVal;
            SumValue = sumVal;
            // The count argument is stored under ActivatedTimes, the same property name
            // ServiceSummationData uses.
            ActivatedTimes = countVal;
            Timestamp = timestamp;
        }

       public SummationDataType TypeOfSummationData
        {
            get { return SummationDataType.StatisticSummation; }
        }



        public double MinValue { get; private set; }
        public double MaxValue { get; private set; }
        public double SumValue { get; private set; }
        public long ActivatedTimes { get; private set; }
        public long Timestamp { get; private set; }
    }
}
