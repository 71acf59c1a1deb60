/*
 * Immutable service summation holding an activation count, an active time and a start time, all
 * set only by the constructor.
 */
namespace QuavaRel.ActionProtocol.Controller.WP4000ValueObjects
{
    class ServiceSummationData : IVariableObjectSummationData
    {

        public ServiceSummationData(long activatedTimes, long activeTime, long startTime)
        {
            ActivatedTimes = activatedTimes;
            ActiveTime = activeTime;
            StartTime = startTime;
        }

        public long ActivatedTimes { get; private set; }
        public long ActiveTime { get; private set; }
        public long StartTime { get; private set; }
            
        /// <summary>
        /// Constant tag identifying the service variant behind the shared summation interface.
        /// </summary>
        public SummationDataType TypeOfSummationData
        {
            get { return SummationDataType.ServiceSummation;}
        }
    }
}
