/*
 * Binds network alert rows. The network address is the key, cell 1 shows the off-net count, and
 * cell 2 shows the last off time in short time form when it is known. Every row reports itself as
 * disabled, so none can be selected or clicked.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using GALSAZA.Core.ExtensionMethods;
using GALSAZA.Core.Models;
using GALSAZA.Core.Settings;

namespace HC24Android
{
	public class TechnicalAlertsAdapter: ReportAdapter
	{
		public TechnicalAlertsAdapter(LayoutInflater layoutInflater, IMobileSearchable[] items, int layoutResource, bool hasUtilities, Context context) : base(layoutInflater, items, layoutResource, hasUtilities, context)
		{
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var view = base.GetView(position, convertView, parent);
			var record = (NetAlertReportRecord)Items[position];

			Key.Text = record.NetworkAddress.ToString();
			Cell1Value.Text = record.OffNetCount.ToString();
			// When there is no last off time, cell 2 is not written.
			if (record.LastOffTime != null) Cell2Value.Text = record.LastOffTime.Value.ToShortTimeString();

			return View;
		}

		public override bool IsEnabled(int position)
		{
			return false;
		}
	}
}
