using GALSAZA.Core.Helpers;

namespace GALSAZA.Core.Settings
{
    public class LocalizationFactory : ILocalizationFactory
    {
        public static ILocalizationFactory GetInstance()
        {
            return IocHelper.Resolve<ILocalizationFactory>();
        }

        public string AreYouSureText => LocalSettings.GetTranslation("AreYouSure", "Are you sure?");
        public string DashboardTitle => LocalSettings.GetTranslation("DashboardTitle", "Dashboard");
        public string FindCowTitle => LocalSettings.GetTranslation("FindCow", "Find Cow");
        public string FindCowText => LocalSettings.GetTranslation("FindCowText", "Enter cow number");
        public string ExitApplicationTitle => LocalSettings.GetTranslation("ExitApplication", "Exit application?");
        public string DoneText => LocalSettings.GetTranslation("Done", "Done");
        public string DNBText => LocalSettings.GetTranslation("DNB", "DNB");
        public string CancelText => LocalSettings.GetTranslation("Cancel", "Cancel");
        public string AIText => LocalSettings.GetTranslation("AI", "AI");
        public string AddNoteText => LocalSettings.GetTranslation("AddNote", "Add Note");
        public string SetSCRTagText => LocalSettings.GetTranslation("SetSCRTag", "Assign Tag");
        public string RumFluctuationText => LocalSettings.GetTranslation("RumFluctuation", "Rumination fluctuation");
        public string UtilitiesText => LocalSettings.GetTranslation("Utilities", "Utilities");
        public string SetText => LocalSettings.GetTranslation("Set", "Set");
        public string UpgradeText => LocalSettings.GetTranslation("Upgrade", "Upgrade");
        public string YesText => LocalSettings.GetTranslation("Yes", "Yes");
        public string NoText => LocalSettings.GetTranslation("No", "No");
        public string LoadingText => LocalSettings.GetTranslation("Loading", "Loading...");
        public string CowsNotFoundText => LocalSettings.GetTranslation("CowsNotFound", "Cows Not Found");
        public string FindTagText => LocalSettings.GetTranslation("FindTag", "Find Tag");
        public string FindGroupText => LocalSettings.GetTranslation("FindGroup", "Find Group");
        public string GroupsNotFoundText => LocalSettings.GetTranslation("GroupsNotFound", "Groups Not Found");
        public string DeleteNoteText => LocalSettings.GetTranslation("DeleteNote", "Delete note?");
        public string HeatReportTitle => LocalSettings.GetTranslation("HeatReport", "Heat Report");
        public string HealthReportTitle => LocalSettings.GetTranslation("HealthReport", "Health Report");
        public string InStressReportTitle => LocalSettings.GetTranslation("InStressReport", "Calving Distress");
        public string NoIDReportTitle => LocalSettings.GetTranslation("NoIDReport", "Not Identified");
        public string TechnicalReportTitle => LocalSettings.GetTranslation("TechnicalReport", "Technical Alerts");
        public string GroupRoutineReportTitle => LocalSettings.GetTranslation("GroupRoutineReport", "Group Routine");
        public string ShareTitle => LocalSettings.GetTranslation("Share", "Share");
        public string AITitle => LocalSettings.GetTranslation("AITitle", "Insemination");
        public string TagsToCheck => LocalSettings.GetTranslation("TagsToCheck", "Tags To Check");
        public string HeatStressGroupReportTitle => LocalSettings.GetTranslation("HeatStressReport", "Heat Stress");
        public string FreshCowReportTitle => LocalSettings.GetTranslation("FreshCowReport", "Fresh Cows");
        public string ForAIOnlyText => LocalSettings.GetTranslation("ForAIOnly", "For AI only");
    }
}
