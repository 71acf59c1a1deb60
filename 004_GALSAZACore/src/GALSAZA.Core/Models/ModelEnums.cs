namespace GALSAZA.Core.Models
{
    public enum AlertTypes
    {
        None,
        Medium,
        High
    }

    public enum AlertSeverity
    {
        None,
        Info,
        Medium,
        High,
        Warn = Medium
    }

    public enum GroupRoutineRankings
    {
        NotAvailable,
        Intermediate,
        High,
        Poor = High,
        Average = Intermediate
    }

    public enum MobileDeviceOperatingSystemType
    {
        Android,
        Ios
    }

    public enum WorkModeSections
    {
        BatchAction,
        EditCowCard,
        DetailViewActions,
        ListViewActions
    }

    public enum WorkModeOptions
    {
        RemoveTags,
        Insimination,
        PregnancyTest,
        Calving,
        MoveCowsToGroup,
        DoNotBreed,
        SetTag,
        BirthDate,
        BirthDateTime,
        BookNumber,
        Breed,
        BurnNumber,
        Group,
        ISOTagNumber,
        Lactation,
        LastAiDate,
        LastAiTime,
        LastCalving,
        LastCalvingTime,
        PregnancyTestDate,
        PregnancyTestResult,
        RenrevelTagNumber,
        DeleteCow,
        EditCow,
        AddCow,
        BatchActions,
        CowsWithoutTagsReport
    }

    public enum PortalFieldState
    {
        Enabled,
        Disabled,
        Invisible
    }

    public enum GroupEventTypes
    {
        Milking,
        FreshFeedDeliver,
        PushupFeed,
        HeadLocking,
        Cooling,
        OutToPasture,
        BackFromPasture
    }

    public enum CalvingDistressAlertType
    {
        Labor,
        AdvancedLabor,
        Help,
        PostLabor
    }

    public enum ApplicationBundleType
    {
        None,
        YoungStock
    }

    public enum Population
    {
        None,
        YoungStock
    }

    public enum URLTypes
    {
        Production,
        QABetaFarms,
        QALab,
        Demo,
        Dev
    }

    public enum BizModelModes
    {
        Legacy,
        Starter,
        Full,
        AUSTRALIA
    }

    public enum TagWarning
    {
        LowBattery,
        NoData,
        Damaged
    }

    public enum SortOrder
    {
        Ascending,
        Descending
    }

    public enum PushNotificationType
    {
        CalvingDistress,
        GroupRoutine
    }

    public enum HC24Feature
    {
        GroupApps,
        RuminationTags,
        GroupEvents,
        FreshCows,
        MilkCapabilities
    }

    public enum GroupRoutineAlertType
    {
        Rumination,
        Activity
    }

    public enum PregnancyProbabilityState
    {
        None,
        NotEnoughInformation
    }

    public enum OverHeatTrendTypes
    {
        NoChange,
        IncreaseNormal,
        IncreaseWorrisome
    }

    public enum MilkRecordType
    {
        Measured,
        Calculated
    }

    public enum CowNumberTypes
    {
        CowNumber,
        BookNumber
    }
}
