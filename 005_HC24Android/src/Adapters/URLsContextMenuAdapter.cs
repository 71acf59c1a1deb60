/*
 * Lists API URL types in a context menu, one text row each showing its Description. The type that
 * equals LocalSettings.SelectedUrlType is shown in semi-bold. Item ids are positions, and the
 * count is the length of Items.
 */
using Android.Views;
using Android.Widget;
using GALSAZA.Core.Models;
using GALSAZA.Core.Resources;
using GALSAZA.Core.Settings;

namespace HC24Android
{
	public class URLsContextMenuAdapter : BaseAdapter<APIURLType>
	{
		public APIURLType[] Items { get; set; }
		public LayoutInflater LayoutInflater { get; set; }
		public Android.App.Activity ParentActivity { get; set; }

		public URLsContextMenuAdapter(LayoutInflater layoutInflater, APIURLType[] items, Android.App.Activity parentActivity)
		{
			LayoutInflater = layoutInflater;
			Items = items;
			ParentActivity = parentActivity;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var view = convertView;
			// New rows are inflated with the parent activity's inflater, which replaces the stored
			// LayoutInflater; recycled views are reused as they are.
			if (view == null)
			{
				LayoutInflater = (LayoutInflater)ParentActivity.GetSystemService(Android.App.Activity.LayoutInflaterService);
				view = LayoutInflater.Inflate(Resource.Layout.URLsContextMenuAdapterItem, null);
			}
			var title = view.FindViewById<TextView>(Resource.Id.urlItemText);
			title.Text = Items[position].Description;
			// Regular is set first so that a recycled row that was bold for the selected type goes
			// back to regular.
			title.SetTypeface(TypefaceFactory.GetInstance().GuardianSansRegular, Android.Graphics.TypefaceStyle.Normal);
			if (Items[position] == LocalSettings.SelectedUrlType)
			{
				title.SetTypeface(TypefaceFactory.GetInstance().GuardianSansSemiBold, Android.Graphics.TypefaceStyle.Normal);
			}
			return view;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		override public APIURLType this[int position]
		{
			get { return Items[position]; }
		}

		public override int Count
		{
			get { return Items.Length; }
		}
	}
}
