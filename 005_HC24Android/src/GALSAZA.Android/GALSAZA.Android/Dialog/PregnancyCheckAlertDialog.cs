using System;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using GALSAZA.Core.Models;
using GALSAZA.Core.Settings;

namespace HC24Android
{
    public class PregnancyCheckAlertDialog : AlertDialog
    {
        public event EventHandler<SetPregnanacyCheckEventArgs> SetEvent = delegate { };
        public event EventHandler CancelEvent = delegate { };

        private Context _context;
        private AlertDialog _alertDialog;

        #region CTOR
        public PregnancyCheckAlertDialog(Context context) : base(context)
        {
            _context = context;
        }
        #endregion

        #region Events
        private void OnResult(bool isPositivePregnancyCheck)
        {
            _alertDialog.Dismiss();
            SetEvent?.Invoke(this, new SetPregnanacyCheckEventArgs(isPositivePregnancyCheck));
        }

        private void OnCancel(object sender, EventArgs e)
        {
            _alertDialog.Dismiss();
            CancelEvent?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region SetContent
        // The check's cow, title and event date; the answer is positive (pregnant) or negative.
        public void Initialize(LayoutInflater layoutInflater, CowRecord cow, string title, int? bodyImageResource = null, int? titleImageResource = null,
                               string eventDateTimeAsString = null, DisplayMetrics metrics = null)
        {
            var alertDialog = new AlertDialog.Builder(_context);
            var alertView = layoutInflater.Inflate(Resource.Layout.view_pregnancy_check_dialog, null);
            var localization = LocalizationFactory.GetInstance();

            alertView.FindViewById<TextView>(Resource.Id.txtUtilityTitle).Text = cow.CowNumber;
            alertView.FindViewById<TextView>(Resource.Id.txtUtilityName).Text = title;
            alertView.FindViewById<TextView>(Resource.Id.txtUtilityMessage).Text = eventDateTimeAsString;

            var btnPositive = alertView.FindViewById<Button>(Resource.Id.btnPregnancyPositive);
            btnPositive.Text = localization.YesText;
            btnPositive.Click += (s, e) => OnResult(true);

            var btnNegative = alertView.FindViewById<Button>(Resource.Id.btnPregnancyNegative);
            btnNegative.Text = localization.NoText;
            btnNegative.Click += (s, e) => OnResult(false);

            var btnCancel = alertView.FindViewById<Button>(Resource.Id.btnUtilityCancel);
            btnCancel.Text = localization.CancelText;
            btnCancel.Click += OnCancel;

            alertDialog.SetView(alertView);
            _alertDialog = alertDialog.Show();
        }
        #endregion
    }
}
