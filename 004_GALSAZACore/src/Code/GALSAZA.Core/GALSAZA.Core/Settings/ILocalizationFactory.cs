/*
 * Declares read-only display strings that a caller reads by name: screen and report titles, button
 * and menu captions, confirmation answers, and messages for empty searches. It has no methods, so
 * an implementer only has to return text for each property.
 */
namespace GALSAZA.Core.Settings
{
    public interface ILocalizationFactory
    {
        string AreYouSureText { get; }
        string DashboardTitle { get; }
        string FindCowTitle { get; }

        string FindCowText { get; }
        string ExitApplicationTitle { get; }
        string DoneText { get; }
        /// <summary>
        /// Kept as they stand, the short prefixes in names like this one are not explained here.
        /// </summary>
        string DNBText { get; }
        string CancelText { get; }
        string AIText { get; }
        string AddNoteText { get; }
        string SetSCRTagText { get; }
        string RumFluctuationText { get; }
        string UtilitiesText { get; }
        string SetText { get; }
        string UpgradeText { get; }
        /// <summary>
        /// YesText and NoText pair with AreYouSureText to form a confirmation prompt.
        /// </summary>
        string YesText { get; }
        string NoText { get; }
        string LoadingText { get; }
        string CowsNotFoundText { get; }
        string FindTagText { get; }
        string FindGroupText { get; }
        string GroupsNotFoundText { get; }
        string DeleteNoteText { get; }
        /// <summary>
        /// The report title strings run from here to FreshCowReportTitle.
        /// </summary>
        string HeatReportTitle{ get; }
        string HealthReportTitle { get; }
        string InStressReportTitle { get; }
        string NoIDReportTitle { get; }
        string TechnicalReportTitle { get; }
        string GroupRoutineReportTitle { get; }
        string ShareTitle { get; }
        string AITitle { get; }
        string TagsToCheck { get; }
        string HeatStressGroupReportTitle { get; }
        string FreshCowReportTitle { get; }
        string ForAIOnlyText { get; }
    }
}
