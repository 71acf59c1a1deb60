/*
 * Immutable record of one energy summation. It holds active and reactive energy, each split into
 * produced and consumed, plus a timestamp, all set once by the constructor.
 */
namespace QuavaRel.ActionProtocol.Controller.WP4000ValueObjects
{
    class EnergySummationData : IVariableObjectSummationData
    {
        public double ActiveProduced { get; private set; }
        public double ActiveConsumed { get; private set; }
        public double ReactiveProduced { get; private set; }
        public double ReactiveConsumed { get; private set; }
        public long Timestamp { get; private set; }

        public EnergySummationData(double activeProduced, double activeConsumed, double reactiveProduced, double reactiveConsumed, long timestamp)
        {
            ActiveProduced = activeProduced;
            ActiveConsumed = activeConsumed;
            ReactiveProduced = reactiveProduced;
            ReactiveConsumed = reactiveConsumed;
            Timestamp = timestamp;
        }

        
       /// <summary>
       /// Fixed tag that lets code holding only the shared summation interface recognise an energy
       /// summation before casting.
       /// </summary>
       public SummationDataType TypeOfSummationData 
        {
            get { return SummationDataType.EnergySummation; }
        }
    }
}
