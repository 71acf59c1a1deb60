using Android.App;
using Android.Views;
using QuavaRel.DiagnosticApp.Core.Interface;
using QuavaRel.DiagnosticApp.Core.ProfileManagers;

namespace QuavaRel.DiagnosticApp.Android
{
    /// <summary>
    /// Adapter interface for ProfilesDialog block. ProfileEditFragment works with it as with one of ListView blocks
    /// </summary>
    internal interface IProfileDialogListBlock : IObjectiveDisposable
    {
        /// <summary>
        /// Current pointed profile
        /// </summary>
        Profile CurrentProfile { set; get; }

        /// <summary>
        /// Profile with wrong fields
        /// </summary>
        Profile ErrorProfile { set; get; }

        /// <summary>
        /// Number of all headers and input blocks. (including empty)
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Get view of position in block
        /// </summary>
        /// <param name="index">Index of target position</param>
        /// <param name="context">Current activity context</param>
        /// <param name="viewToConvert">View which should be converted </param>
        /// <returns></returns>
        View GetView(int index, Activity context, View viewToConvert);

        /// <summary>
        /// This position should be shown as header?
        /// </summary>
        /// <param name="index">Index of target position</param>
        bool IsHeader(int index);

        /// <summary>
        /// This position is a input block which contains currentProfile
        /// </summary>
        /// <param name="index">Index of target position</param>
        bool Edited(int index);

        /// <summary>
        /// Input block which contains projectProfile (notNull)
        /// </summary>
        /// <param name="index">Index of target position</param>
        bool HasEditText(int index);
    }
}
