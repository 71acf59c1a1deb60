/*
 * Shows each Group in a searchable list by its name in the regular Guardian Sans face, with a
 * group silhouette icon on the left and a right arrow on the right.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using GALSAZA.Core.Models;
using GALSAZA.Core.Settings;

namespace HC24Android
{
	public class GroupsAdapter : SearchAdapter
	{
		public GroupsAdapter(LayoutInflater layoutInflater, IMobileSearchable[] items, int layoutResource, Context context)
			: base(layoutInflater, items, layoutResource, context)
		{
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var rowView = base.GetView(position, convertView, parent);
			var group = rowView.FindViewById<TextView>(Resource.Id.GroupListItemText);

			group.Text = ((Group)Items[position]).Name;
			group.SetTypeface(TypefaceFactory.GetInstance().GuardianSansRegular, TypefaceStyle.Normal);
			// The arguments are the left, top, right and bottom drawables; null leaves the top and
			// bottom empty.
			group.SetCompoundDrawablesWithIntrinsicBounds(rowView.Resources.GetDrawable(
					Resource.Drawable.HCL_Dude_Silhouette_Icon_Group_24_Small), null,
				rowView.Resources.GetDrawable(Resource.Drawable.right_arrow), null);

			return rowView;
		}
	}
}
