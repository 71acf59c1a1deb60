using System;

using Android.App;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using QuavaRel.DiagnosticApp.Core.OperationItems;
using Android.Content.Res;
using QuavaRel.DiagnosticApp.Core.Services.Action;
using QuavaRel.DiagnosticApp.Core.Services.Ftp;
using QuavaRel.DiagnosticApp.Android;
using QuavaRel.DiagnosticApp.CoreAndroidShared;

namespace QuavaRel.DiagnosticApp.Android
{
	/// <summary>
	/// Vertical strip of controls for the fixed panel. Calls made before the view exists are
	/// remembered and applied in OnCreateView.
	/// </summary>
	public class OperationPrimaryFragment : Fragment
	{
		/// <summary>
		/// Width given to linear gauges and text controls.
		/// </summary>
		public const int PrimaryWidth = 160;

		IOperationControl[] _controls;
		LinearLayout _scrollRoot;
		ScrollView _scrollView;
		ControlItem[] _items;
		bool _cachedStateHidden;
		bool _stateCached;
		bool _addViewsInOnCreate;

		public OperationPrimaryFragment()
		{
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var v = inflater.Inflate(Resource.Layout.fragment_primary_scroll, null, false);
			_scrollRoot = v.FindViewById<LinearLayout>(Resource.Id.primaryScrollViewRoot);
			_scrollView = v.FindViewById<ScrollView>(Resource.Id.primaryScrollView);
			_scrollView.FillViewport = true;

			// Replays the last show/hide request made before the view existed.
			if (_stateCached)
			{
				if (_cachedStateHidden)
					HidePrimary();
				else
					ShowPrimary();
			}
			// Adds controls handed over by SetControls before the view was created.
			if(_addViewsInOnCreate)
			{
				_scrollRoot.RemoveAllViews();
				foreach (var v2 in _controls)
					_scrollRoot.AddView(v2.ControlView);
			}

			return v;
		}

		/// <summary>
		/// Linear gauges get 160x46, text gets 160 by its own height, and circular gauges get
		/// 120x120. Other types keep the factory size.
		/// </summary>
		public void SetControls(ControlItem[] items, Activity act)
		{
			_controls = new IOperationControl[items.Length];
			bool orientationIsLandscape = AppContext.IsLandscape;
			_items = items;
			for (int i = 0; i < items.Length; i++)
			{
				_controls[i] = ControlFactory.GetControl(items[i], act, orientationIsLandscape);

				switch(items[i].TypeOfControl)
				{
					case ControlItem.ControlType.LinearGauge:
						_controls[i].SetSize(PrimaryWidth, 46);
						break;
					case ControlItem.ControlType.Text:
						_controls[i].SetSize(PrimaryWidth, _controls[i].GetHeight(true));
						break;
					case ControlItem.ControlType.CircularGauge:
						_controls[i].SetSize(120, 120);
						break;
				}
			}

			if (_scrollView != null)
			{
				_scrollRoot.RemoveAllViews();
				foreach (var v in _controls)
				{
					_scrollRoot.AddView(v.ControlView);
				}
			}
			else
				_addViewsInOnCreate = true;
		}

		public override void OnDestroy()
		{
			base.OnDestroy();

			if(_controls != null)
			{
				foreach (var c in _controls)
				{
					if (c != null)
					{
						c.DisposeObjectiveC();
					}
				}
				_controls = null;
			}
			_controls = null;
			_scrollRoot = null;
			_items = null;
		}

		/// <summary>
		/// Without a view yet, only the request is stored.
		/// </summary>
		public void ShowPrimary()
		{
			if(_scrollView == null)
			{
				_stateCached = true;
				_cachedStateHidden = false;
				return;
			}

			_scrollView.Visibility = ViewStates.Visible;
		}

		public void HidePrimary()
		{
			if(_scrollView == null)
			{
				_stateCached = true;
				_cachedStateHidden = true;
				return;
			}

			_scrollView.Visibility = ViewStates.Gone;	
		}
	}
}
