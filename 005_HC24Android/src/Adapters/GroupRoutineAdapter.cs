/*
 * Binds group-routine report rows. The group name is the key, and cells 1 and 2 show the
 * rumination and activity texts. Each of those cells is coloured red for a Poor ranking and orange
 * for an Average one. The utilities indicator is hidden because false is passed to the base.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using GALSAZA.Core.Models;
using GALSAZA.Core.Resources;
using GALSAZA.Core.Settings;

namespace HC24Android
{
	public class GroupRoutineAdapter : ReportAdapter
	{
		public GroupRoutineAdapter(LayoutInflater layoutInflater, IMobileSearchable[] items, int layoutResource, Context context) : 
			base(layoutInflater, items, layoutResource, false, context)
		{
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var view = base.GetView(position, convertView, parent);
			var record = (GroupRoutineReportRecord)Items[position];

			Key.Text = record.GroupName;
			Cell1Value.Text = record.Cell1ValueText;
			// Any ranking other than Poor or Average leaves the cell's current colour untouched.
			if (record.RuminationRoutine == GroupRoutineRankings.Poor)
			{
				Cell1Value.SetTextColor(Application.Context.Resources.GetColor(Resource.Color.item_red));		
			} else if (record.RuminationRoutine == GroupRoutineRankings.Average)
			{
				Cell1Value.SetTextColor(Application.Context.Resources.GetColor(Resource.Color.item_orange));
			}

			Cell2Value.Text = record.Cell2ValueText;
			// Activity ranking colours cell 2 by the same rule that rumination applies to cell 1.
			if (record.ActivityRoutine == GroupRoutineRankings.Poor)
			{
				Cell2Value.SetTextColor(Application.Context.Resources.GetColor(Resource.Color.item_red));		
			}
			else if (record.ActivityRoutine == GroupRoutineRankings.Average)
			{
				Cell2Value.SetTextColor(Application.Context.Resources.GetColor(Resource.Color.item_orange));
			}

			return view;
		}
	}
}
