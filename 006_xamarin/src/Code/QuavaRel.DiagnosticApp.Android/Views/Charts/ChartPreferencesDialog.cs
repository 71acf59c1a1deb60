using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;

namespace QuavaRel.DiagnosticApp.Android
{
	/// <summary>
	/// Edits the chart timeout and number of points, and stays open until both values pass the
	/// range checks.
	/// </summary>
	class ChartPreferencesDialog : DialogFragment
	{

		private EditText _txtTimeout;
		private EditText _txtNumber;
		private TextView _txtTimeoutError;
		private TextView _txtNumberError;

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}
	
		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			var builder = new AlertDialog.Builder(Activity);

			var viewInflated = Activity.LayoutInflater.Inflate(Resource.Layout.chart_preferences_view, null, false);

			_txtTimeout = viewInflated.FindViewById<EditText>(Resource.Id.txtTimeout);
			_txtNumber = viewInflated.FindViewById<EditText>(Resource.Id.txtPointsNumber);

			_txtTimeout.InputType = InputTypes.ClassNumber | InputTypes.TextFlagNoSuggestions;
			_txtNumber.InputType = InputTypes.ClassNumber | InputTypes.TextFlagNoSuggestions;

			_txtTimeout.Text = ChartPreferncesSingleton.Instance.Timeout.ToString();
			_txtNumber.Text = ChartPreferncesSingleton.Instance.NumberOfPoints.ToString();

			_txtTimeoutError = viewInflated.FindViewById<TextView>(Resource.Id.txtTimeoutError);
			_txtNumberError = viewInflated.FindViewById<TextView>(Resource.Id.txtPointsNumberError);

			_txtTimeout.SetTypeface(Singleton.Instance.Calibri, TypefaceStyle.Normal);
			_txtNumber.SetTypeface(Singleton.Instance.Calibri, TypefaceStyle.Normal);
			_txtTimeoutError.SetTypeface(Singleton.Instance.Calibri, TypefaceStyle.Normal);
			_txtNumberError.SetTypeface(Singleton.Instance.Calibri, TypefaceStyle.Normal);

			var text1 = viewInflated.FindViewById<TextView>(Resource.Id.chartPrefrences);
			text1.Text = Resource.String.tsChartPreferences.GetResourceString();
			text1.SetTypeface(Singleton.Instance.Calibri, TypefaceStyle.Normal);

			builder.SetView(viewInflated);

			// Fake does nothing. Clicks are handled by the show listener set below.
			builder.SetPositiveButton(Resource.String.alertOk, Fake);
			builder.SetNegativeButton(Resource.String.dbCancelButton, Fake);

			HideErrors();

			var dlg = builder.Create();

			dlg.SetCanceledOnTouchOutside(false);
			dlg.SetOnShowListener(new ProfileManagerDialog.ShowListener(PositiveClicked, null, NegativeClicked));
			dlg.Window.SetSoftInputMode(SoftInput.StateVisible);

			return dlg;
		}

		public override void OnDismiss(IDialogInterface dialog)
		{
			// The show listener is dropped so the dialog no longer holds this fragment's handlers.
			base.OnDismiss(dialog);
			((Dialog)dialog).SetOnShowListener(null);
		}

		public override void OnDestroy()
		{
			base.OnDestroy();

			_txtNumber = null;
			_txtNumberError = null;
			_txtTimeout = null;
			_txtTimeoutError = null;
		}

		void Fake(object ob, EventArgs args)
		{
		}

		private void NegativeClicked(object ob, EventArgs args)
		{
			if (Activity == null)
			{
				return;
			}

			Activity.FragmentManager.BeginTransaction().Remove(this).CommitAllowingStateLoss();
		}

		/// <summary>
		/// A point count that is not a number stops at once. A value out of range shows its error
		/// and keeps the dialog open. A valid point count is stored before the timeout is checked,
		/// even if the timeout then fails.
		/// </summary>
		private void PositiveClicked(object ob, EventArgs args)
		{
			HideErrors();
			var somethingWrong = false;
			
			int pointsNumber;
			if (Int32.TryParse(_txtNumber.Text, out pointsNumber))
			{
				var error = ChartPreferncesSingleton.Instance.SetNumberOfPoints(pointsNumber);
				if (error != null)
				{
					_txtNumberError.Visibility = ViewStates.Visible;
					_txtNumberError.Text = error;
					somethingWrong = true;
				}
			}
			else
			{
				_txtNumberError.Visibility = ViewStates.Visible;
				_txtNumberError.Text = Resource.String.pinVoltageError.GetResourceString();
				return;
			}

			int timeout;
			if (!Int32.TryParse(_txtTimeout.Text, out timeout))
			{
				_txtTimeoutError.Visibility = ViewStates.Visible;
				_txtTimeoutError.Text = Resource.String.pinVoltageError.GetResourceString();
			}

			var error1 = ChartPreferncesSingleton.Instance.SetTimeout(timeout);
			if (error1 != null)
			{
				_txtTimeoutError.Visibility = ViewStates.Visible;
				_txtTimeoutError.Text = error1;
				somethingWrong = true;
			}

			if (somethingWrong)
			{
				return;
			}

			((ITabActivity)Activity).UpdateTimeoutAndPoints(timeout, pointsNumber);

			// Activity is checked again before closing, after the call to the activity.
			if (Activity == null)
			{
				return;
			}


			Activity.FragmentManager.BeginTransaction().Remove(this).CommitAllowingStateLoss();
		}

		private void HideErrors()
		{
			_txtNumberError.Visibility = ViewStates.Gone;
			_txtTimeoutError.Visibility = ViewStates.Gone;
		}
	}
}
