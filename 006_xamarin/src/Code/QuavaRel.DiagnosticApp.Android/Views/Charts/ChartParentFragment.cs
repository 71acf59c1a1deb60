using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using System.Linq;
using Android.App;
using Android.Widget;
using Android.Text;
using QuavaRel.DiagnosticApp.Core.Services.Action;
using QuavaRel.DiagnosticApp.Core.Singletons;
using QuavaRel.DiagnosticApp.CoreShared.Singletons;

namespace QuavaRel.DiagnosticApp.Android
{
	/// <summary>
	/// Hosts one OneChartController per active VarDbItem in a vertical layout, and starts or pauses
	/// chart requests as the fragment is shown or stopped.
	/// </summary>
	public class ChartParentFragment : Fragment, IParentTabFragment, IChartParentFragment, IUpdateActiveCharts, IButtonClickCallback
	{
		private List<OneChartController> _controllers = new List<OneChartController>();
		public NonTouchableLinearLayout _layoutVertical;

		private const string _keyWasConnected = "wasConnected";
		private const string _tagTableDialog = "chartTableDialog";
		private const string _tagPrefsDialog = "chartPrefsDialog";
		private const string _tagDialogEdit = "editdlgvardb";
		private bool _paused;
		private bool _wasConnectedAtLeastOnce;
		private bool _wasUpdated;
		private bool _chartInitialUpdated;
		private Button _btnAddChannels;

		private const string _buttonAddChannelsTag = "btnTagAddC";

		/// <summary>
		/// Grows or shrinks the controller list to match items, binds each controller to its item,
		/// then restarts requesting. Null items counts as zero and leaves the add-channels button
		/// as it is.
		/// </summary>
		public void UpdateActive(List<VarDbItem> items)
		{
			if (Activity == null)
			{
				return;
			}

			if (_layoutVertical == null)
			{
				return;
			}

			var oldCount = _controllers.Count;

			var newCount = items == null ? 0 : items.Count;

			// Example: 2 controllers and 5 items give 3, so three controllers are appended; 5
			// controllers and 2 items give -3, so indexes 2 to 4 are removed.
			var difference = newCount - oldCount;

			if (difference > 0)
			{
				for (int i = 0; i < difference; i++)
				{
					var controller = new OneChartController(Activity, i);
					_layoutVertical.AddView(controller.View);
					_controllers.Add(controller);
				}
			}
			else if (difference < 0)
			{
				// start is the first surplus index. Only trailing controllers are removed, so the
				// ones kept stay at their positions.
				var start = oldCount + difference;
				var diffPos = -difference;
				for (int i = start; i < start + diffPos; i++)
				{
					// Each surplus controller is unbound and its view detached before disposal.
					// The range is removed after the loop so the indexes stay valid while it runs.
					var controller = _controllers[i];
					controller.RemoveVarDb();
					if (_layoutVertical != null)
					{
						_layoutVertical.RemoveView(controller.View);
					}
					controller.DisposeObjectiveC();
				}
				_controllers.RemoveRange(start, diffPos);
			}

			// After the first connection, having no charts opens the item chooser. ShowTableDialog
			// does nothing if that dialog is already open.
			if (_wasConnectedAtLeastOnce && _controllers.Count == 0)
			{
				ShowTableDialog(false);
			}

			_wasUpdated = true;

			// The add-channels button is found by its tag so that it is added only once.
			var catchView = _layoutVertical.FindViewWithTag(_buttonAddChannelsTag);

			if (items != null)
			{
				// With no items the layout takes touches so the add-channels button can be
				// clicked.
				if (items.Count == 0)
				{
					_layoutVertical.Touchable = true;
					if (catchView == null)
					{
						_layoutVertical.AddView(_btnAddChannels);
					}
				}
				else
				{
					_layoutVertical.Touchable = false;
					_layoutVertical.RemoveView(catchView);
				}
			}

			// This return also keeps the loop below from running on null items.
			if (newCount == 0)
			{
				return;
			}

			// Controller i always shows items[i], because the resize above gives both lists the
			// same length.
			for (int i = 0; i < items.Count; i++)
			{
				var controller = _controllers[i];
				controller.SetPointsNumber(ChartPreferncesSingleton.Instance.NumberOfPoints);

				controller.SetVardb(items[i]);
				controller.NeedsDisplay();
			}

			_layoutVertical.RequestLayout();

			// When charts were added, every chart is cleared, not only the new ones.
			if (difference > 0 && items.Count > 0)
			{
				ClearAll();
			}

			StartRequesting();
		}

		/// <summary>
		/// tag must be a boxed int, or the cast throws. 0 opens the item chooser, 1 the preferences
		/// dialog, 2 starts and 3 pauses requesting, as set in UpdateActivityButtons.
		/// </summary>
		public void ButtonClicked(string id, object tag)
		{
			if ((int)tag == 0)
			{
				ShowTableDialog(false);
			}

			if ((int)tag == 1)
			{
				var dialog = new ChartPreferencesDialog();
			
				var transaction = Activity.FragmentManager.BeginTransaction();
				transaction.Add(dialog, _tagPrefsDialog);
				transaction.CommitAllowingStateLoss();
			}

			if ((int)tag == 2)
			{
				StartRequesting();
			}

			if ((int)tag == 3)
			{
				PauseRequesting(true);
			}
		}

		void AddChannelsButtonClick(object ob, EventArgs args)
		{
			ShowTableDialog(false);
		}

		void ClearAll()
		{
			foreach (var oneChart in _controllers)
			{
				oneChart.Clear();
			}
		}

		/// <summary>
		/// The third button is Pause (tag 3) while running and Start (tag 2) while paused.
		/// </summary>
		private void UpdateActivityButtons()
		{
			var buttons = new[]
				{
					new ButtonItem
						{
							Callback = this,
							Name = Resource.String.tsChartPreferences.GetResourceString(),
							Tag = 1,
							ShowIfRoom = true
						},
						new ButtonItem
						{
							Callback = this,
							Name = Resource.String.dbChooseItems.GetResourceString(),
							Tag = 0,
							ShowIfRoom = true
						},
						!_paused
							? new ButtonItem
							{
								Callback = this,
								Name = Resource.String.chartPause.GetResourceString(),
								Tag = 3,
								ShowIfRoom = true
							}
							: new ButtonItem
							{
								Callback = this,
								Name = Resource.String.chartStart.GetResourceString(),
								Tag = 2,
								ShowIfRoom = true
							}
				};

			if (Activity != null)
			{	
				((ITabActivity)Activity).UpdateButtons(buttons, false);
			}
		}

		void StartRequesting()
		{
			_paused = false;

			// With no charts nothing is requested, but the buttons still switch to the running
			// state.
			if (_controllers != null && _controllers.Any())
			{
				ActionService.Instance.StartRequestingChart(_controllers.Count());
			}
			UpdateActivityButtons();
		}

		void PauseRequesting(bool updateButtons)
		{
			_paused = true;
			ActionService.Instance.StopRequestingChart();
			if(updateButtons)
			{
				UpdateActivityButtons();
			}
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			_btnAddChannels = new Button(Activity)
				{
					Gravity = GravityFlags.Center,
					Text = Resource.String.btnAddChannels.GetResourceString(),
				};
			_btnAddChannels.Click += AddChannelsButtonClick;
			_btnAddChannels.Tag = _buttonAddChannelsTag;

			// Activity must implement IConnectionListener, or this cast throws.
			CurrentConnectionObjectHolder.Instance.SetConnectionListener(1, DiagnosticTabType.TrendView, (IConnectionListener) Activity, false);

			if (savedInstanceState != null)
			{
				// A missing key reads as true, so Connected does nothing after a restore without
				// it.
				_wasConnectedAtLeastOnce = savedInstanceState.GetBoolean(_keyWasConnected, true);
			}
			UpdateActivityButtons();
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			_layoutVertical = new NonTouchableLinearLayout(Activity)
				{
					Orientation = Orientation.Vertical,
					LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent),
				};
			return _layoutVertical;
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);

			// Updates are registered only once the layout exists, since UpdateActive returns early
			// without it.
			SessionHodler.SessionInstance.ChartInfo.SetActiveCallback(this);
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);

			outState.PutBoolean(_keyWasConnected, _wasConnectedAtLeastOnce);
		}

		public override void OnStart()
		{
			base.OnStart();

			CurrentConnectionObjectHolder.Instance.Refresh();

			StartRequesting();
		}

		public override void OnResume()
		{
			base.OnResume();
		}

		public override void OnStop()
		{
			base.OnStop();

			// false leaves the buttons unchanged while stopped; OnStart resumes requesting.
			PauseRequesting(false);
		}

		public override void OnDestroy()
		{
			base.OnDestroy();

			// Unhooked so later clicks or item updates do not reach this destroyed fragment.
			_btnAddChannels.Click -= AddChannelsButtonClick;
			_btnAddChannels = null;
			SessionHodler.SessionInstance.ChartInfo.RemoveActiveCallback(this);

			_controllers = null;
		}

		public void SetChildFragmentsAndViews(FragmentTransaction transaction, Activity act, int rootLayoutId)
		{
		}

		#region IChartParentFragment implementation

		/// <summary>
		/// Acts only on the first connection while attached. If items have already arrived and none
		/// are active, the item chooser opens.
		/// </summary>
		public void Connected()
		{
			if (_wasConnectedAtLeastOnce)
			{
				return;
			}

			if (Activity == null)
			{
				return;
			}

			_wasConnectedAtLeastOnce = true;

			if (_wasUpdated)
			{
				var controllersCount = 0;
				if (_controllers != null)
				{
					controllersCount = _controllers.Count;
				}
				if (controllersCount == 0)
				{
					ShowTableDialog(false);
				}
			}
		}

		#endregion

		#region IParentTabFragment implementation

		public bool BackButtonPressed()
		{
			return false;
		}

		public void ClearData()
		{
		}

		public void RemoveFragmentsAndViews(FragmentTransaction transaction, Activity act, int rootLayoutId)
		{
			if (_layoutVertical != null)
			{
				// Clearing the field makes later UpdateActive calls return early.
				act.FindViewById<LinearLayout>(rootLayoutId).RemoveView(_layoutVertical);
				_layoutVertical = null;
			}
		}

		#endregion

		#region IButtonClickCallback implementation

		public void ButtonAddChannelsClicked()
		{
			ShowTableDialog(false);
		}

		public void EditVardbDialogDismissed()
		{
			ShowTableDialog(true);
		}

		#endregion

		/// <summary>
		/// At most one chooser dialog is shown. If one is already open, this request is dropped,
		/// including its afterEditing value.
		/// </summary>
		void ShowTableDialog(bool afterEditing)
		{
			var prev = Activity.FragmentManager.FindFragmentByTag<ChartTableDialogFragment>(_tagTableDialog);

			if (prev != null)
			{
				return;
			}

			var dialog = new ChartTableDialogFragment(afterEditing);

			var transaction = Activity.FragmentManager.BeginTransaction();
			transaction.Add(dialog, _tagTableDialog);
			transaction.CommitAllowingStateLoss();
		}

		public void ShowEditVardbDialog(bool add, bool active, string name, string vardb)
		{
			var dialog = new EditVardbDialog(add, active, name, vardb);

			Activity.FragmentManager.BeginTransaction().Add(dialog, _tagDialogEdit).CommitAllowingStateLoss();
		}

		public void SetPointsNumber(int numberOfPoints)
		{
			foreach (var oneChart in _controllers)
			{
				oneChart.SetPointsNumber(numberOfPoints);
			}
		}

	}
}
