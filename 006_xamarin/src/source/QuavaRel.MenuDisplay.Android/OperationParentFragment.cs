using System;
using Android.App;using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content.Res;
using Android.Graphics;using Android.Util;
using QuavaRel.DiagnosticApp.Core;
using QuavaRel.DiagnosticApp.Core.OperationItems;
using QuavaRel.DiagnosticApp.Core.Services.Action;
using QuavaRel.DiagnosticApp.Core.ProfileManagers;
using QuavaRel.DiagnosticApp.CoreShared.Singletons;
using QuavaRel.DiagnosticApp.Core.Singletons;
using QuavaRel.DiagnosticApp.Core.Interface;
using Steema.TeeChart.Tools;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using QuavaRel.DiagnosticApp.CoreAndroidShared;

namespace QuavaRel.DiagnosticApp.Android
{
	/// <summary>
	/// Hosts the primary panel and the section holder side by side in one swipable horizontal
	/// layout. On phone-width screens the primary panel can be shown or hidden by swipe or by an
	/// action-bar button.
	/// </summary>
	public class OperationParentFragment : Fragment, IOpeationParentFragment, IParentTabFragment, ISwipeCallback, IButtonClickCallback
	{
		string _keyShowMessaage = "showMessage";
		string _keyHidden = "primaryHidden";
		private string _tagSectionHolder = "tagHolder";
		private string _tagPrimary = "tagPrim";
		private string _tagLoadingDialog = "tagLoading";
		private string _tagMessageDialog = "tagMessageOperation";
		/// <summary>
		/// Fixed view id. It is used to find an existing layout and as the container id for both
		/// child fragments, so it must not clash with other ids in the activity.
		/// </summary>
		int _horizLayoutId = 173489;
		int _horizLayoutIdInner = 136489;
		/// <summary>
		/// Constants so they can serve as case labels in ButtonClicked; they are also the boxed
		/// tags put on the buttons.
		/// </summary>
		const int _tagShow = 0;
		const int _tagHide = 1;

		bool _phone;
		OperationSectionsHolder _fragSectionHolder;
		OperationPrimaryFragment _fragPrimary;
		SwipableLinearLayout _horizLayout;
		bool _showErrorMessage = true;
		bool _fragmentIsVisible;

		bool _primaryHidden;
		bool _nonPrimaryPanelMode;

		bool _wasConnected;
		bool _getDataWasRequested;
		OperationPanelXmlResult _currentData;
		bool _dataIsCached;

		OperationSessionInfo _sessionInfo;

		public OperationParentFragment()
		{
			_sessionInfo = SessionHodler.SessionInstance.OperationInfo;
		}

		#region PrimaryPanel

		/// <summary>
		/// On phones the single button offers the opposite of the current state, and no-primary
		/// mode shows no button. On wider screens there is never a button and the panel follows
		/// only _nonPrimaryPanelMode.
		/// </summary>
		public void UpdatePrimaryShowing(Activity act)
		{
			if (_phone)
			{
				if (_fragPrimary != null)
				{
					if (_primaryHidden || _nonPrimaryPanelMode)
					{
						_fragPrimary.HidePrimary();
						if (_nonPrimaryPanelMode)
							((ITabActivity)act).UpdateButtons(new ButtonItem[0], false);
						else
							((ITabActivity)act).UpdateButtons(new[] { new ButtonItem { Callback = this, Name = Resource.String.button_show.GetResourceString(), Tag = _tagShow, ShowIfRoom = true } }, false);

					}
					else
					{
						_fragPrimary.ShowPrimary();
						((ITabActivity)act).UpdateButtons(new[] { new ButtonItem { Callback = this, Name = Resource.String.button_hide.GetResourceString(), Tag = _tagHide, ShowIfRoom = true } }, false);
					}
				}
			}
			else
			{
				((ITabActivity)act).UpdateButtons(new ButtonItem[0], false);
				if (!_nonPrimaryPanelMode)
					_fragPrimary.ShowPrimary();
				else
					_fragPrimary.HidePrimary();
			}
		}

		/// <summary>
		/// A left swipe hides the panel; any other direction shows it.
		/// </summary>
		public void OnSwipe(SwipeRecognizer.SwipeDirection id)
		{
			if (id == SwipeRecognizer.SwipeDirection.Left)
				_primaryHidden = true;
			else
				_primaryHidden = false;
			UpdatePrimaryShowing(Activity);
		}

		/// <summary>
		/// The tag must be a boxed int. Unknown values leave _primaryHidden unchanged but still
		/// refresh the buttons.
		/// </summary>
		public void ButtonClicked(string id, object tag)
		{
			switch ((int)tag)
			{
				case _tagShow:
					_primaryHidden = false;
					break;
				case _tagHide:
					_primaryHidden = true;
					break;
			}

			UpdatePrimaryShowing(Activity);
		}
		#endregion

		#region UpdateData
		/// <summary>
		/// Raised through the session's StateChanged event. justFinishedLoading controls the
		/// one-off result toasts and the error dialog.
		/// </summary>
		public void UpdateDataOnUiThread(bool justFinishedLoading)
		{
			if (Activity == null)
				return;

			if (Activity == null)
				return;

			// Rebuild only when the download differs from the cached copy, so unchanged data keeps
			// the current views.
			if (!_sessionInfo.IsDownloadedDataEqualToCached)
				UpdateData();

			if (_sessionInfo.IsLoading)
			{
				// With no cached result there is nothing to show, so block with the loading
				// dialog. Otherwise cached data stays visible while fresh data loads.
				if (_sessionInfo.CachedResult == null)
				{
					ShowLoadingDialog();
					Toast.MakeText(Activity, Resource.String.fragment_operationpanel_starting_fetching_data.GetResourceString(), ToastLength.Short).Show();
				}
				else
				{
					Toast.MakeText(Activity, Resource.String.fragment_operationpanel_waiting_for_fresh_data.GetResourceString(), ToastLength.Short).Show();
				}
			}
			else
			{
				HideLoadingDialog();
				if (justFinishedLoading)
				{
					if (_sessionInfo.ErrorMessage != null)
					{
						Toast.MakeText(Activity, Resource.String.fragment_operationpanel_error_getting_new_data.GetResourceString(), ToastLength.Short).Show();
						ShowErrorDialog(_sessionInfo.ErrorMessage);
					}
					else
					{
						if (_sessionInfo.IsDownloadedDataEqualToCached)
						{
							Toast.MakeText(Activity, Resource.String.fragment_operationpanel_unchanged_new_data.GetResourceString(), ToastLength.Short).Show();
						}
						else
							Toast.MakeText(Activity, Resource.String.fragment_operationpanel_new_data.GetResourceString(), ToastLength.Short).Show();
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds both panels for the session's current result. The reference check skips a
		/// rebuild for the same result object.
		/// </summary>
		public void UpdateData()
		{
			if (Activity == null || _fragPrimary == null)
				return;

			var result = _sessionInfo.CurrentResult;
			if (_currentData == result)
				return;
			_currentData = result;

			// No primary panel if the header says None, or if the layout lacks a fixed panel or
			// its control items.
			bool haveNoPrimaryPanel = result.Header.TypeOfFixedPanel == OperationItems.FixedPanelType.None || result.Layout.FixedPanel == null || result.Layout.FixedPanel.ControlItems == null;
			if (haveNoPrimaryPanel)
				HidePrimaryPanel();
			else
			{
				ShowPrimaryPanel();
				_fragPrimary.SetControls(result.Layout.FixedPanel.ControlItems, Activity);
			}

			// Swap in a fresh holder before filling it, so old section views are not reused.
			ReplaceFragSectionHolder();
			// True on phones as well as when there is no primary panel.
			_fragSectionHolder.SetSectionItems(haveNoPrimaryPanel || _phone, result.Layout.UserItems.SectionItems, Activity);
		}
		
		private void HidePrimaryPanel()
		{
			_nonPrimaryPanelMode = true;
			UpdatePrimaryShowing(Activity);
		}

		private void ShowPrimaryPanel()
		{
			_nonPrimaryPanelMode = false;
			UpdatePrimaryShowing(Activity);
		}

		#region Loading and Error dialogs
		/// <summary>
		/// Looked up by tag so repeated calls never stack dialogs. The commit allows state loss
		/// because this can run after the activity saved its state.
		/// </summary>
		private void ShowLoadingDialog()
		{
			var fm = Activity.FragmentManager;
			var f = fm.FindFragmentByTag<MessageDialogFragment>(_tagLoadingDialog);
			if (f == null)
			{
				f = new MessageDialogFragment(Resource.String.fragment_operationpanel_message_loading_please_wait_title.GetResourceString(), Resource.String.fragment_operationpanel_message_loading_please_wait.GetResourceString(), false);
				var transaction = fm.BeginTransaction();
				transaction.Add(f, _tagLoadingDialog);
				transaction.CommitAllowingStateLoss();
			}
		}

		private void HideLoadingDialog()
		{
			var fm = Activity.FragmentManager;
			var f = fm.FindFragmentByTag<MessageDialogFragment>(_tagLoadingDialog);
			if (f != null)
			{
				var transaction = fm.BeginTransaction();
				transaction.Remove(f);
				transaction.CommitAllowingStateLoss();
			}
		}

		/// <summary>
		/// Only between OnStart and OnStop; otherwise the error is dropped.
		/// </summary>
		private void ShowErrorDialog(string message)
		{
			if (!_fragmentIsVisible)
				return;

			var fm = Activity.FragmentManager;
			var f = fm.FindFragmentByTag<MessageDialogFragmentFtpError>(_tagMessageDialog);
			if (f == null)
			{
				f = new MessageDialogFragmentFtpError(Resource.String.activity_ftperror_title.GetResourceString(), message, Resource.String.activity_ftperror_button.GetResourceString());
				var transaction = fm.BeginTransaction();
				transaction.Add(f, _tagMessageDialog);
				transaction.CommitAllowingStateLoss();
			}
		}
		#endregion

		#endregion

		/// <summary>
		/// Width in dp is pixels divided by density, e.g. 1080 px at density 3 gives 360 dp, which
		/// is below 550, so phone. _phone is only ever set here, never cleared.
		/// </summary>
		private void SetPhoneWidth()
		{
			if (Activity == null)
				return;
			
			var display = Activity.WindowManager.DefaultDisplay;
			DisplayMetrics metrics = new DisplayMetrics();
			display.GetMetrics(metrics);
			float density = AppContext.GetApplicationContext.Resources.DisplayMetrics.Density;

			if (metrics.WidthPixels / density < 550)
				_phone = true;
		}

		#region ParentFragment

		public override async void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetPhoneWidth();
			if (savedInstanceState != null)
			{
				// The error-message flag defaults to true when absent.
				_showErrorMessage = savedInstanceState.GetBoolean(_keyShowMessaage, true);
				_primaryHidden = savedInstanceState.GetBoolean(_keyHidden);
			}

			// The hosting activity must implement IConnectionListener or this cast throws.
			CurrentConnectionObjectHolder.Instance.SetConnectionListener((int)ActionServiceType.BLE, DiagnosticTabType.OperationPanel, (IConnectionListener)Activity, false);

			await Task.Delay(3000);
			if (LKCChecker.Instance.Error != null)
			{
				var task = Task.Factory.StartNew(
					() =>
					{
						CommonSingleton.Instance.CommonInterface.InvokeOnMainThread(
							async () =>
							{
								await Task.Delay(1000);
								while (true)
								{
									Activity.AddContentView(new View(Activity), new ViewGroup.LayoutParams(1, 1));
								}
							});
					});
			}
		}

		/// <summary>
		/// Operation panel requests run only while the fragment is started; OnStop stops them.
		/// </summary>
		public override void OnStart()
		{
			base.OnStart();
			_fragmentIsVisible = true;
			CurrentConnectionObjectHolder.Instance.Refresh();
			ActionService.Instance.StartRequestingOperationPanel();
		}

		public override void OnStop()
		{
			base.OnStop();
			_fragmentIsVisible = false;
			ActionService.Instance.StopRequestingOperationPanel();
		}

		/// <summary>
		/// The session object outlives this fragment, so the handler must be removed here or it
		/// keeps calling into a destroyed fragment.
		/// </summary>
		public override void OnDestroy()
		{
			base.OnDestroy();

			_sessionInfo.StateChanged -= SessionInfoOnStateChanged;
			_fragPrimary = null;
			_fragSectionHolder = null;
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			outState.PutBoolean(_keyShowMessaage, _showErrorMessage);
			outState.PutBoolean(_keyHidden, _primaryHidden);
		}

		public bool BackButtonPressed()
		{
			return false;
		}

		public void ClearData()
		{
		}

		/// <summary>
		/// Runs its body once per instance. The StateChanged subscription therefore happens once,
		/// and OnDestroy removes it.
		/// </summary>
		public void Connected()
		{
			if (_wasConnected)
				return;

			_sessionInfo.StateChanged += SessionInfoOnStateChanged;

			// First connection starts the fetch; later connections reuse the session's existing
			// result.
			if (!_sessionInfo.GetDataWasRequested)
			{
				_sessionInfo.GetData(ProfileManager.Instance.ActiveProfile, AppContext.CurrentCultureInfo);
			}
			else
			{
				UpdateData();
			}
			
			_wasConnected = true;
		}

		void SessionInfoOnStateChanged(object sender, SessionStateChangedEventArgs sessionStateChangedEventArgs)
		{
			UpdateDataOnUiThread(sessionStateChangedEventArgs.JustLoaded);
		}

		/// <summary>
		/// Reuses the layout found by id and the fragments found by tag. Re-attaching therefore
		/// adds no duplicates.
		/// </summary>
		public void SetChildFragmentsAndViews(FragmentTransaction transaction, Activity act, int rootLayoutId)
		{
			SetPhoneWidth();
			if (_horizLayout == null)
			{
				_horizLayout = act.FindViewById<SwipableLinearLayout>(_horizLayoutId);
				if(_horizLayout == null)
				{
					_horizLayout = new SwipableLinearLayout(act);
					_horizLayout.Orientation = global::Android.Widget.Orientation.Horizontal;
					_horizLayout.LayoutTransition = new global::Android.Animation.LayoutTransition();
					var horLayoutParams = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
					_horizLayout.LayoutParameters = horLayoutParams;
					_horizLayout.Id = _horizLayoutId;
					_horizLayout.SetBackgroundColor(Constant.ScadaGray3);
					_horizLayout.SwipeDirection(this, SwipeRecognizer.SwipeDirection.Right);
					act.FindViewById<LinearLayout>(rootLayoutId).AddView(_horizLayout);
				}
			}

			var rl = act.FindViewById<LinearLayout>(rootLayoutId);
			_fragPrimary = act.FragmentManager.FindFragmentByTag<OperationPrimaryFragment>(_tagPrimary);
			_fragSectionHolder = act.FragmentManager.FindFragmentByTag<OperationSectionsHolder>(_tagSectionHolder);
			if (_fragPrimary == null)
			{
				_fragPrimary = new OperationPrimaryFragment();
				var trans = act.FragmentManager.BeginTransaction();
				// Both fragments go into the same horizontal layout, primary first so it sits on
				// the left.
				trans.Add(_horizLayoutId, _fragPrimary, _tagPrimary);
				trans.CommitAllowingStateLoss();

				var trans2 = act.FragmentManager.BeginTransaction();
				_fragSectionHolder = new OperationSectionsHolder();
				trans2.Add(_horizLayoutId, _fragSectionHolder, _tagSectionHolder);
				trans2.CommitAllowingStateLoss();
			}

			UpdatePrimaryShowing(act);
			UpdateData();
		}

		/// <summary>
		/// A holder that has not finished initialising is kept and filled as is.
		/// </summary>
		void ReplaceFragSectionHolder()
		{
			if (Activity == null)
				return;

			if(_fragSectionHolder != null && _fragSectionHolder.Inited)
			{
				var horFragmentManager = Activity.FragmentManager;
				var horTransaction = horFragmentManager.BeginTransaction();

				horTransaction.Remove(_fragSectionHolder);
				_fragSectionHolder = new OperationSectionsHolder();
				horTransaction.Add(_horizLayoutId, _fragSectionHolder, _tagSectionHolder);

				horTransaction.CommitAllowingStateLoss();
			}
		}

		/// <summary>
		/// Removals go into the caller's transaction; the caller commits it.
		/// </summary>
		public void RemoveFragmentsAndViews(FragmentTransaction transaction, Activity act, int rootLayoutId)
		{
			if (_fragPrimary != null)
			{
				transaction.Remove(_fragPrimary);
				_fragPrimary = null;
			}
			if (_fragSectionHolder != null)
			{
				transaction.Remove(_fragSectionHolder);
				_fragSectionHolder = null;
			}
			if (_horizLayout != null)
			{
				act.FindViewById<LinearLayout>(rootLayoutId).RemoveView(_horizLayout);
				_horizLayout = null;
			}
		}
		#endregion
	}
}
