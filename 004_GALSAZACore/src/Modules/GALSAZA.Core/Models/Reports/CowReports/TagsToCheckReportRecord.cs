/*
 * Report row for a cow's tag, shown as three cells: group, tag number and a translated tag
 * warning. Their widths, 0.20, 0.35 and 0.45, add up to 1.0, and the fourth cell is empty with
 * zero width.
 */
using System.Runtime.CompilerServices;
using GALSAZA.Core.Infra.Utils;
using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Settings;

namespace GALSAZA.Core.Models.Reports.CowReports
{
    public class TagsToCheckReportRecord : BaseCowReportRecord, IRecord, IMobileSearchable
    {
        public long TagNumber { get; set; }
        public TagWarning TagWarning { get; set; }
        public bool WasSent { get; set; }

        public float CellOneWidthPercent => 0.20f;
        public float CellTwoWidthPercent => 0.35f;
        public float CellThreeWidthPercent => 0.45f;
        public float CellFourWidthPercent => 0.0f;

        public string KeyValue => CowNumber;
        public string KeyAlertValue => "";

        /// <summary>
        /// Truncates the group name to at most four characters, e.g. "North Barn" gives "Nort".
        /// GroupName must not be null.
        /// </summary>
        public string Cell1ValueText => GroupName.Substring(0, GroupName.Length >= 4 ? 4 : GroupName.Length);

        public string Cell1TitleText => LocalSettings.GetTranslation(StringConsts.Group, "");

        public AlertTypes Cell1AlertType => AlertTypes.None;

        public string Cell2ValueText => TagNumber.ToString();

        public string Cell2TitleText => LocalSettings.GetTranslation("Tag", "");

        public AlertTypes Cell2AlertType => AlertTypes.None;

        /// <summary>
        /// The warning's enum name is used as the translation key, so renaming an enum member
        /// changes which translation is found.
        /// </summary>
        public string Cell3ValueText => LocalSettings.GetTranslation(TagWarning.ToString(), "");

        public string Cell3TitleText => LocalSettings.GetTranslation("TagWarning", "");
    
        public AlertTypes Cell3AlertType => AlertTypes.None;

        public string Cell4ValueText => string.Empty;

        public string Cell4TitleText => string.Empty;

    }
}
