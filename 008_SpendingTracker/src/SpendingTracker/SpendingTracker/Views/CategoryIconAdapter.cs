/*
 * Feeds a grid of category icons: each string in icons becomes a 46 dp square view whose image is
 * looked up by name among the app's drawable resources.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.OS;
using SpendingTracker.Views;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;
using GalaSoft.MvvmLight.Ioc;
using Android.Support.V4.App;

namespace SpendingTracker.Views
{
	public class CategoryIconAdapter : BaseAdapter
	{
		FragmentActivity activity;
		string currentIcon;
		string[] icons;

		public CategoryIconAdapter(FragmentActivity activity, string currentIcon, string[] icons)
		{
			this.activity = activity;
			this.currentIcon = currentIcon;
			this.icons = icons;
		}

		public override int Count {
			get {
				return icons.Length;
			}
		}

		public override Java.Lang.Object GetItem(int position) 
		{
			return new Java.Lang.String(icons[position]);
		}

		public override long GetItemId(int position) 
		{
			// Every item reports id 0, so nothing can tell items apart by id.
			return 0;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			if (convertView == null) {
				convertView = activity.LayoutInflater.Inflate(Resource.Layout.iconicon, null);
				convertView.LayoutParameters = new AbsListView.LayoutParams(Utils.getDP(46), Utils.getDP(46));
			}

			ImageView iconView = convertView.FindViewById<ImageView>(Resource.Id.icon);

			// Names map to drawable names: 12-8ball becomes 12-ball, then 12_ball, then ball;
			// 100-coffee becomes 100-coffee_2, then coffee_2. Without any underscore, IndexOf
			// returns -1 and the whole name is kept.
			string name = icons[position];
			name = name.Replace("8ball", "ball");
			name = name.Replace("100-coffee", "100-coffee_2");
			name = name.Replace("-", "_");
			name = name.Substring(name.IndexOf("_")+1);

			string location = "drawable/"+name;
			// GetIdentifier returns 0 when no drawable has that name.
			int id = Android.App.Application.Context.Resources.GetIdentifier(location, null, Android.App.Application.Context.PackageName);
			iconView.SetImageResource(id);

			return convertView;
		}
	}
}
