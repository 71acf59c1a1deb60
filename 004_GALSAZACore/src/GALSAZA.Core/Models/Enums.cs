/*
 * Enumerations shared by the models, nested in a separate Enums namespace. Code refers to them as
 * Enums.X, as ApplicationConfiguration does with Enums.MilkWeightUnit.
 */
namespace GALSAZA.Core.Models
{
    namespace Enums
    {
        public enum ColorsEnum
        {
            BlueDark,
            Turquoise,
            TurquoiseDark,
            TurquoiseLight,
            Yellow,
            Orange,
            Blue,
            Red,
            BlueSky
        }

        public enum CowCardTabs
        {
            Details,
            Charts,
            Notes
        }

        public enum DeviceType
        {
            RenrevelDevice,
            NonRenrevel
        }

        public enum ExportFileType
        {
            Pdf,
            Csv
        }

        public enum MilkWeightUnit
        {
            /// <summary>
            /// Undefined is 0, so an unset MilkWeightUnit reads as Undefined rather than Kg.
            /// </summary>
            Undefined,
            Kg,
            Lb
        }

        public enum ReportType
        {
            /// <summary>
            /// Only Allcows has an explicit number, and the rest follow in order. Heat is 1 and
            /// AllcowsWithTags is 16, so inserting a member shifts every later value.
            /// </summary>
            Allcows = 0,
            Heat,
            Health,
            Distress,
            NoId,
            GroupAlerts,
            UnassignedTags,
            Cystic,
            TechnicalFailures,
            DbCows,
            UnassignedCows,
            GroupConsistency,
            GroupRoutine,
            SuspectForAbortion,
            PregnancyProbability,
            GroupVariability,
            AllcowsWithTags
        }

        public enum ThirdPartyDevices
        {
            Herde,
            DCB,
            Bovisoft
        }

        public enum UserActionType
        {
            EmailConfirmation,
            ForgotPassword,
            SendRegistraionKey
        }
    }
}
