/*
 * Immutable pair of a summation count and its start time, tagged SimpleSummation for callers using
 * the shared interface.
 */
namespace QuavaRel.ActionProtocol.Controller.WP4000ValueObjects
{
    class SimpleSummationData : IVariableObjectSummationData
    {
        public SimpleSummationData(long summation, long starttime)
        {
            Summation = summation;
            StartTime = starttime;
        }

        public long Summation { get; private set; }
        public long StartTime { get; private set; }

        public SummationDataType TypeOfSummationData
        {
            get { return SummationDataType.SimpleSummation; }
        }
    }
}
