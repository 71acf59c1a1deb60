/*
 * Shows a label and a live value from an inflated layout. It subscribes itself to updates for the
 * item's Vardb through ActionService and writes each completed result on the UI thread.
 * SetNewItemAndStartRequesting must run first, because it creates ControlView and the text views
 * that the sizing, Update and alpha methods use. DisposeObjectiveC and Update share a lock, so an
 * update that arrives after disposal is counted as consumed and dropped.
 */
using Android.App;
using Android.Widget;
using Android.Views;
using Android.Content;
using QuavaRel.DiagnosticApp.Core.Services.Action;
using QuavaRel.DiagnosticApp.Core.OperationItems;
using System;
using QuavaRel.DiagnosticApp.Core.Interface;

namespace QuavaRel.DiagnosticApp.Android
{
	public class TextControl : IOperationControl, IObjectiveDisposable, IUpdaterFromAction
	{
		public View ControlView { get; private set; }

		TextView _txtText;
		TextView _txtValue;
		Context _context;
		public ControlItem Item { get; private set;}
		/// <summary>
		/// Serializes the clearing of fields in DisposeObjectiveC against the context check in
		/// Update.
		/// </summary>
		object _disposeLock = new object ();

		public TextControl () 
		{ 
		}
		public void SetSize (int x, int y)
		{
			// Only x is converted with ToPx and used; y is ignored and the height wraps the
			// content.
			ControlView.LayoutParameters = new LinearLayout.LayoutParams(x.ToPx(), LinearLayout.LayoutParams.WrapContent);
		}
		public int GetWidth(bool landscape)
		{
			return 200.ToPx();
		}
		public int GetHeight(bool landscape)
		{
			return 150.ToPx();
		}
		public void SetNewItemAndStartRequesting(ControlItem item, Context context)
		{
			_context = context;
			Item = item;
			// The view is inflated with no parent, so its LayoutParameters stay unset until a
			// SetSize overload assigns them.
			var view = (((Activity)context).LayoutInflater.Inflate(Resource.Layout.textControlLayout, null, false));

			_txtText = view.FindViewById <TextView>(Resource.Id.textForTextControl);
			_txtText.SetTypeface(Singleton.Instance.Calibri, global::Android.Graphics.TypefaceStyle.Normal);
			_txtValue = view.FindViewById <TextView>(Resource.Id.valueForTextControl);
			_txtValue.SetTypeface(Singleton.Instance.Calibri, global::Android.Graphics.TypefaceStyle.Normal);
			_txtText.Text =item.Label;
			// Registers this control as the listener for the item's Vardb, so results reach Update
			// until RemoveVardb cancels the request.
			ActionService.Instance.GetOperationPanelVardbRequest(this.Item.Vardb, this);

			ControlView = view;
			SetActive ();
		}
		public void SetSize (bool isLandscape)
		{
			ControlView.LayoutParameters = new LinearLayout.LayoutParams(this.GetWidth(isLandscape), LinearLayout.LayoutParams.WrapContent);
		}
		public void Redraw()
		{
		}
		public void DisposeObjectiveC ()
		{
			lock (_disposeLock) {
				RemoveVardb ();
				ControlView = null;
				_context = null;
				_txtText = null;
				_txtValue = null;
			}
		}
		public void Update(QuavaRel.ActionProtocol.BL.ResultItems.ResultItem x, QuavaRel.DiagnosticApp.Core.Services.Action.UpdateCounter counter)
		{
			// Copies the context under the lock, so the null check and RunOnUiThread use the same
			// reference even if DisposeObjectiveC clears the field meanwhile.
			Context act;
			lock (_disposeLock) {
				act = _context;
				if (act == null) {
					// Every path through Update calls counter.Consumed once, skipped updates
					// included.
					counter.Consumed ();
					return;
				}
			}
			((Activity)act).RunOnUiThread(() =>
				{
					// DisposeObjectiveC may run between posting this callback and its execution;
					// the cleared view field marks that case.
					if (_txtValue == null) {
						counter.Consumed ();
						return;
					}
					if(x.ResultType == QuavaRel.ActionProtocol.BL.ResultItems.ResultType.Done)
					{
						var valStr = QuavaRel.MenuDisplay.iOS.Services.Action.ActionProtocolDataParser.GetStringFromResultItem (x, true);
						_txtValue.Text = valStr + " " + Item.Unit;
					}
					else 
					{
						// Any result type other than Done dims the control and cancels its Vardb
						// request.
						this.SetInactive();
						this.RemoveVardb();
					}
					counter.Consumed ();
				});
		}
		private void SetInactive()
		{
			ControlView.Alpha = Constant.InactiveAlpha;
		}
		private void RemoveVardb()
		{
			ActionService.Instance.RemoveOperationPanelVardbRequest (this.Item.Vardb, this);
		}
		private void SetActive()
		{
			ControlView.Alpha = 1;
		}
	}
}
