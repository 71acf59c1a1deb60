/*
 * Shows Android alert dialogs on the current activity. Every showAsync overload fills in defaults
 * and ends in the seven-argument version, which posts the dialog build to the UI thread. The alert
 * type picks the title, and the actions are mapped onto the neutral, negative and positive
 * buttons. Each button wraps its action in a DialogCallback, which runs the action and may finish
 * the activity.
 */
using System;
using GarlaTix.MaterialDialogs;
using Kotlin.Jvm.Functions;
using SpendingTracker.Utilities;
using SpendingTracker.Views;

namespace SpendingTracker.Services
{
	public class AlertService : IAlertService
	{
		public AlertService ()
		{

		}

		public void showAsync(string desc, AlertType type)
		{
			// With no commands this reaches the overload below with an empty array, so the dialog
			// is cancelable and gets a single "Close" button.
			showAsync (desc, type, 0);
		}

		public void showAsync(string desc, AlertType type, uint defaultCommandIndex, params AlertAction[] commands)
		{
			showAsync (desc, type, defaultCommandIndex, true, null, commands);
		}

		public void showAsync(string desc, AlertType type, uint defaultCommandIndex, Action cancelAction, params AlertAction[] commands)
		{
			showAsync (desc, type, defaultCommandIndex, true, cancelAction, commands);
		}

		public void showAsync(string desc, AlertType type, uint defaultCommandIndex, bool cancelable, params AlertAction[] commands)
		{
			showAsync (desc, type, defaultCommandIndex, cancelable, null, commands);
		}

		public void showAsync(string desc, AlertType type, uint defaultCommandIndex, bool cancelable, bool goBack, params AlertAction[] commands)
		{
			// The cancel action defaults to null here.
			showAsync (desc, type, defaultCommandIndex, cancelable, goBack, null, commands);
		}

		public void showAsync(string desc, AlertType type, uint defaultCommandIndex, bool cancelable, Action cancelAction, params AlertAction[] commands){
			// goBack defaults to false, so pressing a button never finishes the activity through
			// this path.
			showAsync (desc, type, defaultCommandIndex, cancelable, false, cancelAction, commands);
		}

		public void showAsync (string desc, AlertType type, uint defaultCommandIndex, bool cancelable, bool goBack,
													Action cancelAction, params AlertAction[] commands)
		{
			// If no activity is current, the ?. drops the whole call and no dialog appears.
			SpendingTrackerApp.Instance.CurrentActivity?.RunOnUiThread (new Action (() => {
				// The activity is checked again because it may have changed between posting the
				// action and running it on the UI thread.
				if (SpendingTrackerApp.Instance.CurrentActivity == null) {
					return;
				}

				var dialog = new MaterialDialog (SpendingTrackerApp.Instance.CurrentActivity, MaterialDialog.DEFAULT_BEHAVIOR);

				switch (type) {
				case AlertType.Error:
					dialog.Title (null, "Error");
					break;
				case AlertType.Warning:
					dialog.Title (null, "Warning");
					break;
				case AlertType.Query:
					dialog.Title (null, "Query");
					break;
				default:
					dialog.Title (null, "Info");
					break;
				}

				dialog.Message (null, desc, null);


				dialog.Cancelable2 (cancelable);

				// Four commands are cut to the last three, because the code below fills at most
				// three button slots.
				if (commands.Length == 4)
					commands = new AlertAction[] {
						commands [1],
						commands [2],
						commands [3],
					};

				if (commands.Length == 0)
					dialog.NegativeButton (null, "Close", null);
				
				// Mapping by count: one command goes to neutral; two go to negative (first) and
				// positive (second); three go to neutral (first), negative (second) and positive
				// (last).
				if (commands.Length == 2) {
					dialog.NegativeButton (null, commands [0].name, new DialogCallback (commands [0], goBack));
				} else if (commands.Length > 0) {
					dialog.NeutralButton (null, commands [0].name, new DialogCallback (commands [0], goBack));
				}
				if (commands.Length > 1) {
					dialog.PositiveButton (null, commands [commands.Length - 1].name, new DialogCallback (commands [commands.Length - 1], goBack));
				}
				if (commands.Length > 2){
					dialog.NegativeButton (null, commands [1].name, new DialogCallback (commands [1], goBack));
				}

				dialog.Show ();
			}));
		}
	}

	/// <summary>
	/// Kotlin function object given to MaterialDialog as a button click handler; it runs one
	/// AlertAction.
	/// </summary>
	public class DialogCallback : Java.Lang.Object, IFunction1
	{
		AlertAction alertAction;
		bool goBack;
		public DialogCallback (AlertAction alertAction, bool goBack)
		{
			this.alertAction = alertAction;
			this.goBack = goBack;
		}

		public Java.Lang.Object Invoke (Java.Lang.Object p0)
		{
			alertAction.action ();
			// Only a non-cancel action with goBack set closes the current activity after running.
			if (goBack && alertAction.cancel == false) {
				SpendingTrackerApp.Instance.CurrentActivity.Finish ();
			}
			return null;
		}
	}
}
