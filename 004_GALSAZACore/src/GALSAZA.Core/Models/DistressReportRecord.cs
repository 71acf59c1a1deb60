/*
 * Turns a cow's distress alert into a four-cell IRecord row. Each cell supplies a width fraction,
 * a translated title and a value text. Cell 1 shows a group-name prefix, cell 2 the hours without
 * rumination, and cell 4 the localized alert type, while cell 3 is empty with zero width. Titles
 * and alert text are fetched from the static LocalSettings on every read, so they follow the
 * current language.
 */
namespace GALSAZA.Core.Models
{
    public class DistressReportRecord : BaseCowReportRecord, IRecord
    {
        #region properties

        /// <summary>
        /// Kept as a string and shown unchanged in cell 2.
        /// </summary>
        public string HoursWithoutRumination { get; set; }
        public int? DailyRumination { get; set; }
        public CalvingDistressAlertType AlertType { get; set; }
        public bool WasSent { get; set; }
        #endregion

        #region IRecord

        /// <summary>
        /// The widths 0.25 + 0.25 + 0 + 0.5 add up to 1.0, so cell 3 takes no space and cell 4 gets
        /// half the row.
        /// </summary>
        public float CellOneWidthPercent { get { return 0.25f; } }
        public float CellTwoWidthPercent { get { return 0.25f; } }
        public float CellThreeWidthPercent { get { return 0.0f; } }
        public float CellFourWidthPercent { get { return 0.5f; } }
        public string KeyValue { get { return CowNumber; } }
        /// <summary>
        /// Always empty for this record type, so the key shows the cow number alone.
        /// </summary>
        public string KeyAlertValue { get { return ""; } }

        public string Cell1ValueText
        {
            get
            {
                // Caps the group name at four characters, e.g. "Milking" becomes "Milk" and "A1"
                // stays "A1". A null GroupName throws here.
                var length = GroupName.Length >= 4 ? 4 : GroupName.Length;
                return GroupName.Substring(0, length);
            }
        }

        public string Cell1TitleText
        {
            get
            {
                return GALSAZA.Core.Settings.LocalSettings.GetTranslation("Group", "");
            }
        }

        public AlertTypes Cell1AlertType
        {
            get
            {
                return AlertTypes.None;
            }
        }

        public string Cell2ValueText
        {
            get
            {
                return this.HoursWithoutRumination;
            }
        }

        public string Cell2TitleText
        {
            get
            {
                return GALSAZA.Core.Settings.LocalSettings.GetTranslation("HoursWithoutRum", "");
            }
        }

        public AlertTypes Cell2AlertType
        {
            get
            {
                return AlertTypes.None;
            }
        }

        public string Cell3ValueText
        {
            get
            {
                return string.Empty;
            }
        }

        public string Cell3TitleText
        {
            get
            {
                return string.Empty;
            }
        }

        public AlertTypes Cell3AlertType
        {
            get
            {
                return AlertTypes.None;
            }
        }

        public string Cell4ValueText
        {
            get
            {
                // AlertType is turned into display text by LocalSettings rather than by the enum
                // name.
                return GALSAZA.Core.Settings.LocalSettings.GetAlertTypeString(AlertType);
            }
        }

        public string Cell4TitleText
        {
            get
            {
                return GALSAZA.Core.Settings.LocalSettings.GetTranslation("AlertType", "");
            }
        }
        #endregion
    }
}
