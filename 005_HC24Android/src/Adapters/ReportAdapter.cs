/*
 * Base for the report list adapters. It takes the row view from the search adapter, stores it in
 * View, applies the Guardian Sans faces to the key and the four title/value cells, and shows or
 * hides the utility indicator. When records were supplied, it also sizes the four cell columns
 * from each record's width percentages and fills the column titles. Subclasses call this GetView
 * first and then fill values through the Cell and Key properties, which look up their views in
 * View on every access.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using GALSAZA.Core.ExtensionMethods;
using GALSAZA.Core.Models;
using GALSAZA.Core.Settings;

namespace HC24Android
{
	public abstract class ReportAdapter : SearchAdapter
	{
		/// <summary>
		/// The same items viewed as IRecord, read by the same position as Items; stays null when
		/// the constructor gets null or no items.
		/// </summary>
		private IRecord[] _records;

		public ReportAdapter(LayoutInflater layoutInflater, IMobileSearchable[] items, int layoutResource, bool hasUtilities, Context context) 
			: base(layoutInflater, items, layoutResource, context)
		{
			HasUtilities = hasUtilities;
			if (items != null && items.Length > 0)
			{
				// Cast is only evaluated by ToArray, so an item that is not an IRecord throws here
				// at construction rather than later in GetView.
				_records = items.Cast<IRecord>().ToArray();
			}
		}

		/// <summary>
		/// Each of these lookups reads View, which is null until GetView has run, so using them
		/// earlier throws.
		/// </summary>
		public TextView Cell1Title => View.FindViewById<TextView>(Resource.Id.cell1Title);
		public TextView Cell2Title => View.FindViewById<TextView>(Resource.Id.cell2Title);
		public TextView Cell3Title => View.FindViewById<TextView>(Resource.Id.cell3Title);
		public TextView Cell4Title => View.FindViewById<TextView>(Resource.Id.cell4Title);
		public TextView Cell1Value => View.FindViewById<TextView>(Resource.Id.cell1Value);
		public TextView Cell2Value => View.FindViewById<TextView>(Resource.Id.cell2Value);
		public TextView Cell3Value => View.FindViewById<TextView>(Resource.Id.cell3Value);
		public TextView Cell4Value => View.FindViewById<TextView>(Resource.Id.cell4Value);
		public TextView Key => View.FindViewById<TextView>(Resource.Id.listItemKey);
		public TextView KeyAlert => View.FindViewById<TextView>(Resource.Id.listItemKeyAlert);
		public View View { get; private set; }
		public bool HasUtilities { get; private set; }

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// Stored before anything else because every Cell and Key property below depends on it.
			View = base.GetView(position, convertView, parent);
		
			Key.SetTypeface(TypefaceFactory.GetInstance().GuardianSansRegular, TypefaceStyle.Normal);
			KeyAlert.SetTypeface(TypefaceFactory.GetInstance().GuardianSansRegular, TypefaceStyle.Normal);

			SetCellTypeface(Cell1Value, Cell1Title);
			SetCellTypeface(Cell2Value, Cell2Title);
			SetCellTypeface(Cell3Value, Cell3Title);
			SetCellTypeface(Cell4Value, Cell4Title);

			var utilityIndicator = View.FindViewById<ImageView>(Resource.Id.listItemUtilityIndicator);
			// Invisible rather than Gone keeps the indicator's space, so rows line up whether or
			// not they have utilities.
			utilityIndicator.Visibility = HasUtilities ? ViewStates.Visible : ViewStates.Invisible;

			// With no records, column widths and titles keep whatever the inflated or recycled
			// layout already holds.
			if (_records != null)
			{
				var record = _records[position];
				// Fractions become integer weights by truncation: 0.25 becomes 25 and 0.333
				// becomes 33.
				int cell1Weight = (int)(record.CellOneWidthPercent*100f),
				    cell2Weight = (int) (record.CellTwoWidthPercent*100f),
				    cell3Weight = (int) (record.CellThreeWidthPercent*100f),
				    cell4Weight = (int) (record.CellFourWidthPercent*100f);

				SetLayoutParameters(cell1Weight, cell2Weight, cell3Weight, cell4Weight);

				Cell1Title.Text = record.Cell1TitleText;
				Cell2Title.Text = record.Cell2TitleText;
				Cell3Title.Text = record.Cell3TitleText;
				Cell4Title.Text = record.Cell4TitleText;
			}

			return View;
		}

		protected void SetLayoutParameters(int cell1Weight, int cell2Weight, int cell3Weight, int cell4Weight)
		{
			var cellBar = View.FindViewById<LinearLayout>(Resource.Id.cellBar);
			// Each header gets zero width plus a weight, so it takes its weight's share of the
			// bar. For example, weights 40, 20, 20, 20 give a sum of 100 and shares of 40, 20, 20
			// and 20 percent.
			cellBar.WeightSum = cell1Weight + cell2Weight + cell3Weight + cell4Weight;
			var linearLayoutParams = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, cell1Weight);
			var cellHeader = View.FindViewById<LinearLayout>(Resource.Id.cellHeader1);
			cellHeader.LayoutParameters = linearLayoutParams;

			linearLayoutParams = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, cell2Weight);
			cellHeader = View.FindViewById<LinearLayout>(Resource.Id.cellHeader2);
			cellHeader.LayoutParameters = linearLayoutParams;

			linearLayoutParams = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, cell3Weight);
			cellHeader = View.FindViewById<LinearLayout>(Resource.Id.cellHeader3);
			cellHeader.LayoutParameters = linearLayoutParams;

			linearLayoutParams = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, cell4Weight);
			cellHeader = View.FindViewById<LinearLayout>(Resource.Id.cellHeader4);
			cellHeader.LayoutParameters = linearLayoutParams;
		}

		/// <summary>
		/// Values use the semi-bold face and titles the regular one, so values stand out over their
		/// labels.
		/// </summary>
		private void SetCellTypeface(TextView cellValue, TextView cellTitle)
		{
			var semiBold = TypefaceFactory.GetInstance().GuardianSansSemiBold;
			var regular = TypefaceFactory.GetInstance().GuardianSansRegular;
			cellValue.SetTypeface(semiBold, TypefaceStyle.Normal);
			cellTitle.SetTypeface(regular, TypefaceStyle.Normal);

		}
	}
}
