/*
 * Base activity and fragment classes shared by the app's screens. Both activity classes register
 * themselves as the app's current activity on create, start and resume. On destroy they clear that
 * reference only if it still points to them, they use fade transitions, and they stamp
 * PasscodeActivity.LAST_USED on every pause. On first window attach, and on later starts, they
 * open PasscodeActivity when the passcode option is on and more than TRIGGER_TIME has passed since
 * the last pause. The fragment base dismisses hints and ends multi-select on pause, and
 * ActionModeCallback drives the selection toolbar for fragments that implement SelectableFragment.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.App;
using SpendingTracker.Utilities;
using Android.Runtime;
using AndroidHUD;
using System.Drawing;
using SpendingTracker.Database;

namespace SpendingTracker.Views
{
	public class MyActivity : AppCompatActivity
	{
		private bool attached;

		protected override void OnCreate(Bundle bundle)
		{
			// From API 34 the transitions are set once here; older versions instead get
			// OverridePendingTransition on each pause.
			if (OperatingSystem.IsAndroidVersionAtLeast(34))
			{
				OverrideActivityTransition(Android.App.OverrideTransition.Open, Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);
				OverrideActivityTransition(Android.App.OverrideTransition.Close, Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);
			}

			base.OnCreate(bundle);
			SpendingTrackerApp.Instance.CurrentActivity = this;
		}

		protected override void OnPause()
		{
			if (!OperatingSystem.IsAndroidVersionAtLeast(34))
			{
				OverridePendingTransition(Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);
			}

			// The passcode check measures against this pause time, so a screen started again
			// within TRIGGER_TIME of any pause skips the prompt.
			PasscodeActivity.LAST_USED = DateTime.Now;
			base.OnPause();
		}

		protected override void OnResume()
		{
			SpendingTrackerApp.Instance.CurrentActivity = this;

			base.OnResume();
		}

		protected override void OnStart()
		{

			SpendingTrackerApp.Instance.CurrentActivity = this;

			base.OnStart();
			// On first launch OnStart runs before the window attaches, while attached is still
			// false, so OnAttachedToWindow makes that first check. This branch only covers
			// returning to an activity that was already shown, so the prompt is not opened twice.
			if (attached)
			{
				showPasscode();
			}
		}

		public override void OnAttachedToWindow()
		{
			base.OnAttachedToWindow();
			if (!attached)
			{
				showPasscode();
			}
			attached = true;
		}

		protected override void OnStop()
		{
			base.OnStop();
		}

		protected override void OnDestroy()
		{
			clearCurrentActivity();
			base.OnDestroy();
		}

		/// <summary>
		/// Clears the shared reference only if it still points here, since a newer activity may
		/// already have replaced it. The progress overlay is dismissed first.
		/// </summary>
		private void clearCurrentActivity()
		{
			var current = SpendingTrackerApp.Instance.CurrentActivity;
			if (current != null && current.Equals(this))
			{
				try
				{
					AndroidHUD.AndHUD.Shared.Dismiss();
				}
				catch
				{ } // Fail silently. The Activity could be terminated before loading displayed
				SpendingTrackerApp.Instance.CurrentActivity = null;
			}
		}	
		
		private void showPasscode()
		{
			// The type check keeps an activity that is itself a PasscodeActivity from launching
			// another passcode screen.
			if (Utils.optionEnabled("passcode_pref") && !(this is PasscodeActivity))
			{
				var lastUsed = PasscodeActivity.LAST_USED;
				// Compares the time since the last pause of any screen. For example, with a
				// five-minute trigger time, a pause seven minutes ago opens the passcode screen
				// and one two minutes ago does not.
				if ((DateTime.Now - PasscodeActivity.LAST_USED) > PasscodeActivity.TRIGGER_TIME)
				{
					var intent = new Intent(this, typeof(PasscodeActivity));
					intent.PutExtra("mode", (int)PasscodeActivity.Mode.EnterPasscode);
					StartActivity(intent);
				}
			}
		}
	}

	/// <summary>
	/// Same lifecycle handling as MyActivity, plus inForeground, which is true between resume and
	/// pause. Here the current activity is set before base.OnCreate, and showPasscode has no
	/// PasscodeActivity exclusion.
	/// </summary>
	public class MyFragmentActivity : AppCompatActivity
	{
		private bool attached;
		protected bool inForeground;

		protected override void OnCreate(Bundle bundle)
		{
			SpendingTrackerApp.Instance.CurrentActivity = this;

			if (OperatingSystem.IsAndroidVersionAtLeast(34))
			{
				OverrideActivityTransition(Android.App.OverrideTransition.Open, Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);
				OverrideActivityTransition(Android.App.OverrideTransition.Close, Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);
			}
			base.OnCreate(bundle);
		}

		protected override void OnPause()
		{
			inForeground = false;

			if (!OperatingSystem.IsAndroidVersionAtLeast(34))
			{
				OverridePendingTransition(Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);
			}

			PasscodeActivity.LAST_USED = DateTime.Now;
			base.OnPause();
		}

		protected override void OnResume()
		{
			inForeground = true;
			SpendingTrackerApp.Instance.CurrentActivity = this;

			base.OnResume();
		}

		protected override void OnStart()
		{
			SpendingTrackerApp.Instance.CurrentActivity = this;

			base.OnStart();
			if (attached)
			{
				showPasscode();
			}
		}

		public override void OnAttachedToWindow()
		{
			base.OnAttachedToWindow();
			if (!attached)
			{
				showPasscode();
			}
			attached = true;
		}

		protected override void OnStop()
		{
			base.OnStop();
		}

		protected override void OnDestroy()
		{
			clearCurrentActivity();
			base.OnDestroy();
		}

		private void clearCurrentActivity()
		{
			var current = SpendingTrackerApp.Instance.CurrentActivity;
			if (current != null && current.Equals(this))
			{
				try
				{
					AndroidHUD.AndHUD.Shared.Dismiss();
				}
				catch
				{ } // Fail silently. The Activity could be terminated before loading displayed
				SpendingTrackerApp.Instance.CurrentActivity = null;
			}
		}

		private void showPasscode()
		{
			if (Utils.optionEnabled("passcode_pref"))
			{
				var lastUsed = PasscodeActivity.LAST_USED;
				if ((DateTime.Now - PasscodeActivity.LAST_USED) > PasscodeActivity.TRIGGER_TIME)
				{
					var intent = new Intent(this, typeof(PasscodeActivity));
					intent.PutExtra("mode", (int)PasscodeActivity.Mode.EnterPasscode);
					StartActivity(intent);
				}
			}
		}
	}

	public class MySherlockFragment : AndroidX.Fragment.App.Fragment
	{
		/// <summary>
		/// When a subclass sets this to false, pausing leaves hints and any action mode open.
		/// </summary>
		protected bool removeHintOnPause = true;

		protected bool hintShown = false;

		public override void OnPause()
		{
			if (removeHintOnPause)
			{
				HintHandler.Instance.dismissHintOnUIThread(false);
				// Fragments that implement SelectableFragment end their multi-select action mode
				// so it does not stay open over another screen.
				if (this is SelectableFragment)
				{
					((SelectableFragment)this).finishActionMode();
				}
			}

			base.OnPause();
		}

		public override void OnViewCreated(Android.Views.View view, Android.OS.Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);

			// showHints is subscribed to the root view's global layout event, so it runs on every
			// layout pass of the window rather than once.
			var viewTree = View.RootView.ViewTreeObserver;
			viewTree.GlobalLayout += showHints;
		}

		protected virtual void showHints(Object sender, EventArgs e)
		{
		}

		//---------Help-------------------------------------------------------

		protected void showHelp(Dictionary<string, string> helpText)
		{
			// helpText must contain "header". The keys detail1 to detail5 are optional and read in
			// order, stopping at the first missing one, so detail3 is ignored when detail2 is
			// absent.
			var helptextBuilder = new System.Text.StringBuilder(helpText["header"]);
			helptextBuilder.AppendLine("");

			const int MAX_DETAIL = 5;
			for (int i = 1; i <= MAX_DETAIL; i++)
			{
				if (!helpText.TryGetValue("detail" + i, out string detail))
				{
					break;
				}
				
				helptextBuilder.AppendLine("");
				// Each detail has the form "title**body". For example, "Backup**Saves a copy"
				// becomes a blank line, then "Backup:", then "Saves a copy".
				var bits = detail.Split(new[] { "**" }, StringSplitOptions.None);					
				helptextBuilder.AppendLine(bits[0] + ":");
				helptextBuilder.AppendLine(bits[1]);
			}

			var md = new GarlaTix.MaterialDialogs.MaterialDialog(Activity, GarlaTix.MaterialDialogs.MaterialDialog.DEFAULT_BEHAVIOR)
				.Title(null, "Info")
				.Message(null, helptextBuilder.ToString(), null)
				.NegativeButton(null, "Close", null);

			md.Show();

			// The text size is changed after Show, looking up the message view inside the shown
			// dialog.
			var messageView = md.FindViewById(Resource.Id.md_text_message);
			if (messageView != null && messageView is TextView)
			{
				((TextView)messageView).TextSize = 16;
			}
		}
		//---Clear focus from text fields when switching screens (to release keyboard).
		protected void clearFocus()
		{
			if (Activity.CurrentFocus != null)
			{
				Activity.CurrentFocus.ClearFocus();
			}
		}

		//---Multi-select---------------------------------------------------
		public virtual AndroidX.AppCompat.View.ActionMode.ICallback createActionModeCallback()
		{
			// Fragments that support multi-select override this to return their own callback.
			throw new NotImplementedException("createActionModeCallback called when multi-select not implemented");
		}
	}

	/// <summary>
	/// Drives the contextual toolbar during multi-select. The casts in OnPrepareActionMode and
	/// OnDestroyActionMode expect F to implement SelectableFragment as well.
	/// </summary>
	public class ActionModeCallback<F> : Java.Lang.Object, AndroidX.AppCompat.View.ActionMode.ICallback where F : MySherlockFragment
	{
		protected F fragment;

		public ActionModeCallback(F fragment)
		{
			this.fragment = fragment;
		}

		public virtual bool OnCreateActionMode(AndroidX.AppCompat.View.ActionMode mode, IMenu menu)
		{
			mode.MenuInflater.Inflate(Resource.Menu.action_mode, menu);

			var icon = menu.FindItem(Resource.Id.edit);		
			// The edit and delete icons are both tinted orange with Multiply blending.
			icon.Icon.SetColorFilter(new PorterDuffColorFilter(Utils.getColour(Resource.Color.st_orange), PorterDuff.Mode.Multiply));
			icon = menu.FindItem(Resource.Id.delete);
			icon.Icon.SetColorFilter(new PorterDuffColorFilter(Utils.getColour(Resource.Color.st_orange), PorterDuff.Mode.Multiply));

			return true;
		}

		public bool OnPrepareActionMode(AndroidX.AppCompat.View.ActionMode mode, IMenu menu)
		{
			var selected = ((SelectableFragment)fragment).getSelectedItems();
			if (!(fragment is BackupsFragment))
			{
				// Edit is shown only when exactly one item is selected. The backups screen is
				// skipped because its own callback hides edit entirely.
				menu.FindItem(Resource.Id.edit).SetVisible(selected.Count == 1);
			}

			tintCloseButton();

			return true;
		}

		// When customising colour of close button, need to have checked for action mode closed. So get the view on a delay.
		private async void tintCloseButton()
		{
			// Waits 100 ms on a worker thread so the close button exists. It then looks for
			// action_mode_bar, falling back to the platform's action_mode_close_button id, and
			// tints the first child on the UI thread.
			await System.Threading.Tasks.Task.Run(async () =>
			{
				await System.Threading.Tasks.Task.Delay(100);

				try
				{
					var layout = (ViewGroup)fragment.Activity.FindViewById(Resource.Id.action_mode_bar);
					if (layout == null)
					{
						layout = (ViewGroup)fragment.Activity.FindViewById(Android.Content.Res.Resources.System.GetIdentifier("action_mode_close_button", "id", "android"));
					}

					if (layout != null && layout.ChildCount > 0)
					{
						fragment.Activity.RunOnUiThread(() =>
						{
							var button = (ImageView)layout.GetChildAt(0);
							if (button != null)
							{
								button.SetColorFilter(Utils.getColour(Resource.Color.st_orange));
							}
						});
					}
				}
				catch { }	// Fail silently. Can fail if activity exited
			});
		}

		public virtual bool OnActionItemClicked(AndroidX.AppCompat.View.ActionMode mode, IMenuItem item)
		{
			// The base handles no items; subclasses override this.
			return false;
		}

		/// <summary>
		/// However the action mode ends, the fragment's selection is cleared.
		/// </summary>
		public void OnDestroyActionMode(AndroidX.AppCompat.View.ActionMode mode)
		{
			((SelectableFragment)fragment).clearSelection();
		}
	}
}
