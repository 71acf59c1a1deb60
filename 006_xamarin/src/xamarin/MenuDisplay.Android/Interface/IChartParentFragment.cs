/*
 * Callbacks from a trend chart to its parent: opening and closing the vardb edit dialog, setting
 * the point count, and adding channels.
 */
using Android.Graphics;

namespace QuavaRel.DiagnosticApp.Android
{
    /// <summary>
    /// Callback interface for TrendView interaction
    /// </summary>
    public interface IChartParentFragment
    {
        void EditVardbDialogDismissed();
        void ShowEditVardbDialog(bool addMode, bool active, string name, string vardb);
        void SetPointsNumber(int numberOfPoints);
        void ButtonAddChannelsClicked();
    }
}
