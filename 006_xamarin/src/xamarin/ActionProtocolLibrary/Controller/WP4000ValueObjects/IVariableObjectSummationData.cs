/*
 * Summation kinds with long codes, and an interface reporting which kind an object holds.
 */
namespace QuavaRel.ActionProtocol.Controller.WP4000ValueObjects
{
    enum SummationDataType : long
    {
        EnergySummation = 0x2100F8,
        ServiceSummation = 0x4100A4,
        SimpleSummation = 0x810068,
        AvailabilitySummation = 0x200,
        StatisticSummation = 0x800100C0,
    }

    interface IVariableObjectSummationData
    {
        SummationDataType TypeOfSummationData { get; }
    }
}
