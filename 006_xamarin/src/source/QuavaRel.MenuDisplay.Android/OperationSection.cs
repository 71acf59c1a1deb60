using System;

using Steema.TeeChart.Tools;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using Android.Graphics;

using QuavaRel.ActionProtocol.BL;
using QuavaRel.ActionProtocol.BL.ResultItems;
using QuavaRel.DiagnosticApp.Core;
using QuavaRel.DiagnosticApp.Core.OperationItems;
using QuavaRel.MenuDisplay.iOS.Services.Action;
using QuavaRel.DiagnosticApp.CoreShared.Singletons;
using QuavaRel.DiagnosticApp.Core.Interface;
using QuavaRel.DiagnosticApp.Core.Services.Action;

namespace QuavaRel.DiagnosticApp.Android
{
	/// <summary>
	/// One collapsible section. When collapsed, its header shows the live value of the section's
	/// primary control, which it requests from the action service.
	/// </summary>
	public class OperationSection : IObjectiveDisposable, IUpdaterFromAction
	{
		public View SectionView { get; private set; }

		private SectionItem _item;
		private Activity _context;
		private OperationSectionData _sectionData;
		private ControlItem _primaryControl;
		private IOperationSectionHolder _holder;

		private ImageButton _btnExpand;
		private ImageButton _btnUp;
		private ImageButton _btnDown;
		private ImageButton _btnClose;
		private TextView _txtName;
		private TextView _txtValue;
		private LinearLayout _dataContainer;
		private LinearLayout _linearLayoutVert;
		private LinearLayout _nameValueBlockContainer;

		object _disposeLock = new object();

		public OperationSection(SectionItem item, Activity context, int sectionWidth, bool isLand, IOperationSectionHolder holder)
		{
			_holder = holder;
			_context = context;
			SectionView = context.LayoutInflater.Inflate(Resource.Layout.fragment_operation_section, null, false);
			_linearLayoutVert = SectionView.FindViewById<LinearLayout>(Resource.Id.sectionContents);
			_item = item;

			// The first control flagged Primary is used; later ones are ignored.
			foreach (var c in _item.ControlItems)
			{
				if (c.Primary)
				{
					_primaryControl = c;
					break;
				}
			}

			_sectionData = new OperationSectionData(item.ControlItems, context, sectionWidth, isLand);

			_dataContainer = SectionView.FindViewById<LinearLayout>(Resource.Id.sectionContents);
			_btnUp = SectionView.FindViewById<ImageButton>(Resource.Id.sectionUp);
			_btnDown = SectionView.FindViewById<ImageButton>(Resource.Id.sectionDown);
			_btnClose = SectionView.FindViewById<ImageButton>(Resource.Id.sectionCloseButton);
			_btnExpand = SectionView.FindViewById<ImageButton>(Resource.Id.sectionExpand);
			_txtName = SectionView.FindViewById<TextView>(Resource.Id.sectionName);
			_txtName.SetTypeface(Singleton.Instance.Calibri, TypefaceStyle.Normal);
			_txtValue = SectionView.FindViewById<TextView>(Resource.Id.horPrimaryValue);
			_nameValueBlockContainer = SectionView.FindViewById<LinearLayout>(Resource.Id.nameValueBlockContainer);

			bool tablet = AppContext.IsTabletWidth;

			SectionView.FindViewById<TextView>(Resource.Id.sectionName).Text = item.Name;

			_btnUp.Click += UpClick;
			_btnDown.Click += DownClick;
			_btnClose.Click += CloseClick;
			_btnExpand.Click += ExpandClick;


			foreach (var v in _sectionData.HorizontalLayouts)
				_linearLayoutVert.AddView(v);

			// Setting the initial state also registers or drops the value request.
			if (item.Hidden == true)
				HideData();
			else
				ShowData();
		}

		/// <summary>
		/// Expanded sections show full data, so the header value request is removed.
		/// </summary>
		private void ShowData()
		{
			_item.Hidden = false;
			_dataContainer.Visibility = ViewStates.Visible;
			_btnClose.Visibility = ViewStates.Visible;
			_btnExpand.Visibility = ViewStates.Gone;

			_txtName.Visibility = ViewStates.Visible;
			_txtValue.Visibility = ViewStates.Gone;
			
			_txtName.Text = _item.Name;

			if (_primaryControl != null)
				ActionService.Instance.RemoveOperationPanelVardbRequest(_primaryControl.Vardb, this);
		}

		/// <summary>
		/// Without a primary control the header keeps the section name and nothing is requested.
		/// </summary>
		private void HideData()
		{
			_item.Hidden = true;
			_dataContainer.Visibility = ViewStates.Gone;
			_btnClose.Visibility = ViewStates.Gone;
			_btnExpand.Visibility = ViewStates.Visible;

			if (_primaryControl == null)
				return;

			_txtName.Visibility = ViewStates.Visible;
			_txtValue.Visibility = ViewStates.Visible;
			
			_txtName.Text = _primaryControl.Label;

			if (_primaryControl != null)
				ActionService.Instance.GetOperationPanelVardbRequest(_primaryControl.Vardb, this);
		}

		/// <summary>
		/// Falls back to the section name when the primary value is unavailable.
		/// </summary>
		private void PrimaryDataNotFound()
		{
			_txtName.Visibility = ViewStates.Visible;
			_txtValue.Visibility = ViewStates.Gone;
			_txtName.Text = _item.Name;
		}

		private void UpClick(object ob, EventArgs args)
		{
			_holder.UpSection(this);
		}

		private void DownClick(object ob, EventArgs args)
		{
			_holder.DownSection(this);
		}

		private void CloseClick(object ob, EventArgs args)
		{
			HideData();
		}

		private void ExpandClick(object ob, EventArgs args)
		{
			ShowData();
		}

		/// <summary>
		/// Unregisters first so the service stops delivering. Update checks _context and _txtValue
		/// to drop results that still arrive.
		/// </summary>
		public void DisposeObjectiveC()
		{
			if(_primaryControl != null)
				ActionService.Instance.RemoveOperationPanelVardbRequest(_primaryControl.Vardb, this);

			_btnUp.Click -= UpClick;
			_btnDown.Click -= DownClick;
			_btnClose.Click -= CloseClick;
			_btnExpand.Click -= ExpandClick;

			_btnUp = null;
			_btnDown = null;
			_btnClose = null;
			_btnExpand = null;
			_txtName = null;
			_txtValue = null;
			_dataContainer = null;
			_linearLayoutVert = null;
			_holder = null;
			SectionView = null;

			_sectionData.DisposeObjectiveC();
			_sectionData = null;

			_context = null;
		}

		/// <summary>
		/// May be called off the UI thread. counter.Consumed is called on every path, including
		/// dropped results.
		/// </summary>
		public void Update(ResultItem x, UpdateCounter counter)
		{
			global::Android.Content.Context c = null;
			lock(_disposeLock)
			{
				c = _context;
				if (c == null)
				{
					counter.Consumed();
					return;
				}
			}
			((Activity)c).RunOnUiThread(() => 
				{
					if(_txtValue == null)
					{
						counter.Consumed();
						return;
					}
					if (x.ResultType == ResultType.Done)
					{
						var utf8 = ActionProtocolDataParser.GetStringFromResultItem(x, true);
						_txtValue.Text = utf8 + " " + _primaryControl.Unit;
					}
					else
					{
						// A result other than Done ends the request, so the header stays on the
						// section name.
						PrimaryDataNotFound();
						if (_primaryControl != null)
							ActionService.Instance.RemoveOperationPanelVardbRequest(_primaryControl.Vardb, this);
					}
					counter.Consumed();
				});
		}
	}
}
