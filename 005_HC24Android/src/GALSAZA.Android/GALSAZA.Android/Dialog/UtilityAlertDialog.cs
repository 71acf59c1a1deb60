/*
 * Builds and shows a utility dialog from the alert_cow_utility layout and forwards its Set and
 * Cancel buttons as events. The main Initialize inflates the layout, hands the content to
 * CowUtilityDialogLayout, shows a builder-made AlertDialog and narrows its window to 250 dp. The
 * two shorter overloads only map their parameters onto it. Each button handler dismisses the shown
 * dialog before raising the matching event.
 */
using System;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using HC24Android;

namespace HC24Android
{
    public class UtilityAlertDialog : AlertDialog
    {
        /// <summary>
        /// Empty delegates mean the events are never null, even with no subscriber.
        /// </summary>
        public event EventHandler<DialogExtraDataEventArgs> SetEvent = delegate { };
        public event EventHandler CancelEvent = delegate { };

        private Context _context;
        /// <summary>
        /// The dialog actually displayed, created by the builder in Initialize; this object itself
        /// is not shown here, and the handlers need Initialize to have run first.
        /// </summary>
        private AlertDialog _alertDialog;

        #region CTOR
        public UtilityAlertDialog(Context context) : base(context)
        {
            _context = context;
        }
        #endregion

        #region Events
        private void layUtilityDialog_CancelEvent(object sender, EventArgs e)
        {
            _alertDialog.Dismiss();
            CancelEvent?.Invoke(this, EventArgs.Empty);
        }

        private void layUtilityDialog_SetEvent(object sender, DialogExtraDataEventArgs e)
        {
            _alertDialog.Dismiss();
            SetEvent?.Invoke(this, e);
        }
        #endregion

        #region SetContent
        public void Initialize(LayoutInflater layoutInflater, string title, string utilityName, int? bodyImageResource, int? titleImageResource,
                               string message, DisplayMetrics displayMetrics, Buttons buttons, bool isBodyEventDate = false, string setBtnText = null,
                               bool alignToLeft = false)
        {
            var alertDialog = new AlertDialog.Builder(_context);

            var alertView = layoutInflater.Inflate(Resource.Layout.alert_cow_utility, null);
            var cowDialogLayout = alertView.FindViewById<CowUtilityDialogLayout>(Resource.Id.layUtilityDialog);
            cowDialogLayout.Initialize(title, utilityName, bodyImageResource, titleImageResource, message, buttons, isBodyEventDate, setBtnText, alignToLeft);

            cowDialogLayout.SetEvent += layUtilityDialog_SetEvent;
            cowDialogLayout.CancelEvent += layUtilityDialog_CancelEvent;

            alertDialog.SetView(alertView);
            _alertDialog = alertDialog.Show();

            var lp = new WindowManagerLayoutParams();
            // Attributes are copied, changed and assigned back so the window picks up the new
            // width.
            lp.CopyFrom(_alertDialog.Window.Attributes);

            if (displayMetrics != null)
            {
                // Converts 250 dp to pixels for the screen density, for example 500 px at density
                // 2.0; with null metrics the width stays as the builder set it.
                lp.Width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 250, displayMetrics);
            }

            _alertDialog.Window.Attributes = lp;
        }

        // The shape the utility views call.
        public void Initialize(LayoutInflater layoutInflater, string title, string utilityName, int? SetInsHeaderImage = null, string sDateTime = null,
                               DisplayMetrics metrics = null, Buttons buttons = Buttons.SetCancel, bool showDateSelection = false)
        {
            // Maps the header image to the body image, passes no title image, uses the date text
            // as the message and passes the date flag as isBodyEventDate.
            Initialize(layoutInflater, title, utilityName, SetInsHeaderImage, null, sDateTime, metrics, buttons, showDateSelection);
        }

        // The shape the cow card's details call.
        public void Initialize(LayoutInflater layoutInflater, string title, string utilityName, int? utility_icon_id = null, int? title_icon_id = null,
                               string utility_text = null, string eventDateTimeAsString = null, DisplayMetrics metrics = null, bool showDateSpinner = false,
                               Buttons buttonType = Buttons.SetCancel)
        {
            // The explicit text wins over the date text; for example, a null utility_text with a
            // date string given shows the date string.
            Initialize(layoutInflater, title, utilityName, utility_icon_id, title_icon_id, utility_text ?? eventDateTimeAsString, metrics, buttonType, showDateSpinner);
        }
        #endregion
    }
}
