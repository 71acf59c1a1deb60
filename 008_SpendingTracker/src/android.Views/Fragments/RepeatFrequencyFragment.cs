/*
 * Shows a dialog hosting a RepeatFrequency view for choosing a period and a type. Initial values
 * come from the "period" and "type" arguments, or from the values saved under the same keys when
 * the fragment is recreated. Pressing Set broadcasts a FrequencyMessage with the view's current
 * period and type.
 */
using System;
using Android.OS;
using Android.Views.InputMethods;
using Android.Widget;
using GarlaTix.MaterialDialogs;
using GarlaTix.MaterialDialogs.CustomView;
using GalaSoft.MvvmLight.Messaging;
using SpendingTracker.Utilities;
using AndroidX.AppCompat.App;
using Android.App;

namespace SpendingTracker.Views
{
	public class RepeatFrequencyFragment: AppCompatDialogFragment
	{
		RepeatFrequency customView;
		int startPeriod;
		int startType;
		/// <summary>
		/// -1 marks that nothing was restored from saved state.
		/// </summary>
		int newPeriod = -1;
		int newType   = -1;

		public RepeatFrequencyFragment ()
		{
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			startPeriod = Arguments.GetInt ("period");
			startType = Arguments.GetInt ("type");

			if (savedInstanceState != null)
			{
				newPeriod = savedInstanceState.GetInt ("period");
				newType   = savedInstanceState.GetInt ("type");
			}
		}

		public override Dialog OnCreateDialog (Bundle savedInstanceState)
		{
			// Any saved period of 0 or more wins over the arguments, e.g. restored period 3 with
			// type 1 builds the view with 3 and 1.
			if (newPeriod >= 0)
			{
				customView = new RepeatFrequency (Activity, newPeriod, newType);
			}
			else
			{
				customView = new RepeatFrequency (Activity, startPeriod, startType);
			}

			var dialog = new MaterialDialog (Activity, MaterialDialog.DEFAULT_BEHAVIOR)
				.Title (null, "Repeat Every")
				.NegativeButton (null, "Cancel", null)
				.PositiveButton (null, "Set", new SimpleDialogCallback (() =>
				{
					Messenger.Default.Send<FrequencyMessage> (new FrequencyMessage (customView.Period, customView.Type));
				}, SimpleDialogCallback.Type.Negative));

			dialog.CustomView (null, customView, false, false, true, false);

			dialog.Show ();

			return dialog;
		}

		public override void OnSaveInstanceState (Bundle outState)
		{
			// Relies on customView existing, which OnCreateDialog ensures.
			outState.PutInt ("period", customView.Period);
			outState.PutInt ("type", customView.Type);

			return;
		}
	}
}
