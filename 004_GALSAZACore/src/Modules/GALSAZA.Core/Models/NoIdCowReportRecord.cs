/*
 * Report row for a cow, shown as three cells: group, ID time and hours without ID. Their widths,
 * 0.25, 0.4 and 0.35, add up to 1.0, and the fourth cell has zero width. Cell titles come from
 * translation keys.
 */
using System;
using GALSAZA.Core.Settings;

namespace GALSAZA.Core.Models
{
    public class NoIdCowReportRecord : BaseCowReportRecord, IRecord, IMobileSearchable
    {
        public DateTime LastIdTime { get; set; }
        public int? HoursFromLastId { get; set; }

        public long ScrTagNumber { get; set; }

        public float CellOneWidthPercent => 0.25f;
        public float CellTwoWidthPercent => 0.4f;
        public float CellThreeWidthPercent => 0.35f;
        public float CellFourWidthPercent => 0.0f;

        public string KeyValue => CowNumber;
        public string KeyAlertValue => "";

        public string Cell1ValueText
        {
            // Shows at most the first four characters of the group name, e.g. "North Barn" gives
            // "Nort" and "A1" stays "A1". GroupName must not be null.
            get => GroupName.Substring(0, GroupName.Length >= 4 ? 4 : GroupName.Length);
        }

        public string Cell1TitleText => LocalSettings.GetTranslation(StringConsts.Group, "");

        public AlertTypes Cell1AlertType => AlertTypes.None;

        /// <summary>
        /// The "t" format uses the current culture's short time pattern, e.g. 14:05 or 2:05 PM.
        /// </summary>
        public string Cell2ValueText => LastIdTime.ToString("t");

        public string Cell2TitleText => LocalSettings.GetTranslation("IDTime", "");

        public AlertTypes Cell2AlertType => AlertTypes.None;

        /// <summary>
        /// When there are no hours, the cell shows an empty string.
        /// </summary>
        public string Cell3ValueText => HoursFromLastId.HasValue? HoursFromLastId.ToString() : "";

        public string Cell3TitleText => LocalSettings.GetTranslation("HoursWithoutID", "");

        public AlertTypes Cell3AlertType => AlertTypes.None;

        /// <summary>
        /// Unlike the other cells, this one can be set, but its column has zero width.
        /// </summary>
        public string Cell4ValueText { get; set; }

        public string Cell4TitleText => string.Empty;

    }
}
