/*
 * Event payload classes passed between dialogs, lists and views, each a set of settable properties
 * filled by its constructor or an initializer.
 */
using System;
using GALSAZA.Core.Models;
using GALSAZA.Core.Models.Sorting;
using GALSAZA.Core.Settings;
using GALSAZA.Core.Models.Enums;
using GALSAZA.Core.ViewModel;
using Android.App;

namespace HC24Android
{
    #region ContextMenuItemSelectedEventArgs
    /// <summary>
    /// Has no constructor; callers fill the properties with an object initializer.
    /// </summary>
    public class ContextMenuItemSelectedEventArgs : EventArgs
    {
        public string CowNumber { get; set; }

        public int CowID { get; set; }

        public string Title { get; set; }

        public GeneralActions GeneralAction { get; set; }
    }
    #endregion

    #region DeleteNoteEventArgs
    public class DeleteNoteEventArgs : EventArgs
    {
        public DeleteNoteEventArgs(CowNote cowNote)
        {
            CowNote = cowNote;
        }

        public CowNote CowNote { get; set; }
    }
    #endregion

    #region SetPregnanacyCheckEventArgs
    /// <summary>
    /// Derives from DialogExtraDataEventArgs so it can travel through UtilityAlertDialog.SetEvent.
    /// The DateIndex that the pregnancy check view reads is inherited from that base.
    /// </summary>
    public class SetPregnanacyCheckEventArgs : DialogExtraDataEventArgs
    {
        public SetPregnanacyCheckEventArgs(bool isPositivePregnancyCheck)
        {
            IsPositivePregnancyCheck = isPositivePregnancyCheck;
        }

        public bool IsPositivePregnancyCheck { get; set; }
    }
    #endregion

    #region SetUtilityEventArgs
    public class SetUtilityEventArgs : EventArgs
    {
        public SetUtilityEventArgs(int cowID, DateTime? eventDate)
        {
            CowID = cowID;
            EventDate = eventDate;
        }

        public int CowID { get; set; }

        public DateTime? EventDate { get; set; }
    }
    #endregion

    #region CowSelectedEventArgs
    public class CowSelectedEventArgs : EventArgs
    {
        public CowSelectedEventArgs(int cowID, string cowNumber)
        {
            CowID = cowID;
            CowNumber = cowNumber;
        }

        /// <summary>
        /// Chains to the two-argument constructor, which on its own leaves SelectedTab at the
        /// default (zero) value of CowCardTabs.
        /// </summary>
        public CowSelectedEventArgs(int cowID, string cowNumber, CowCardTabs selectedTab) : this(cowID, cowNumber)
        {
            SelectedTab = selectedTab;
        }

        public int CowID { get; set; }
        public string CowNumber { get; set; }
        public CowCardTabs SelectedTab { get; set; }
    }
    #endregion

    public class KPISelectedEventArgs : EventArgs
    {
        public KPISelectedEventArgs(KPIReport kpiReport)
        {
            KPIReport = kpiReport;
        }

        public KPIReport KPIReport { get; set; }
    }
}
