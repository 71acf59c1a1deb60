/*
 * Shows one cow's heat alert as a four-cell IRecord row: group prefix, days in milk, hours to
 * insemination under a breeding-window title, and a fourth cell that shows either the maximum
 * activity change or the heat index. IsUsingHeatIndex picks between the last two, and cell 4's
 * title and value switch together on it. The key cell carries a localized do-not-breed label when
 * DoNotBreed is true. Every alert level defined here is None.
 */
namespace GALSAZA.Core.Models
{
    public class HeatReportRecord : BaseCowReportRecord, IRecord
    {
        #region properties
        public int? HoursToAi { get; set; }
        public int MaxActivityChange { get; set; }
        public int? RuminationLow { get; set; }
        public int? HeatIndex { get; set; }
        public bool IsUsingHeatIndex { get; set; }
        #endregion
        #region IRecord

        /// <summary>
        /// The widths 0.2 + 0.15 + 0.3 + 0.35 add up to 1.0.
        /// </summary>
        public float CellOneWidthPercent { get { return 0.2f; } }
        public float CellTwoWidthPercent { get { return 0.15f; } }
        public float CellThreeWidthPercent { get { return 0.3f; } }
        public float CellFourWidthPercent { get { return 0.35f; } }
        public string KeyValue { get { return CowNumber; } }
        public string KeyAlertValue
        {
            get
            {
                // GetValueOrDefault(false) treats an unknown DoNotBreed the same as false, so the
                // label appears only for an explicit true.
                if (DoNotBreed.GetValueOrDefault(false))
                {
                    return GALSAZA.Core.Settings.LocalizationFactory.GetInstance().DNBText;
                }
                return "";
            }
        }

        public string Cell1ValueText
        {
            get
            {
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
                if (DimAge.HasValue)
                {
                    return DimAge.ToString();
                }
                return "";
            }
        }

        public string Cell2TitleText
        {
            get
            {
                return GALSAZA.Core.Settings.LocalSettings.GetTranslation("DIM", "");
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
                // The value is shown as plain hours under the BreedingWindow title.
                if (HoursToAi.HasValue)
                {
                    return HoursToAi.ToString();
                }
                return "";
            }
        }

        public string Cell3TitleText
        {
            get
            {
                return GALSAZA.Core.Settings.LocalSettings.GetTranslation("BreedingWindow", "");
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
                if (!IsUsingHeatIndex)
                {
                    // MaxActivityChange is not nullable, so an unset value shows as "0".
                    return MaxActivityChange.ToString();
                }
                else
                {
                    int? heatIndex = this.HeatIndex;
                    // A missing HeatIndex yields null rather than the empty string that the other
                    // cells return.
                    return heatIndex.HasValue ? heatIndex.GetValueOrDefault().ToString() : null;
                }
            }
        }

        public string Cell4TitleText
        {
            get
            {
                if (!IsUsingHeatIndex)
                {
                    return GALSAZA.Core.Settings.LocalSettings.GetTranslation("MaxActChange", "");
                }
                return GALSAZA.Core.Settings.LocalSettings.GetTranslation("HeatIndex", "");
            }
        }
        #endregion
    }
}
