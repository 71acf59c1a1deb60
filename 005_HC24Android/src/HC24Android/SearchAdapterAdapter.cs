/*
 * Renders rows of unassigned tags in a searchable list. After the base SearchAdapter produces the
 * row, the tag number of the UnassignedTagReportRecord at that position is written into
 * txtTagNumber, with a tag icon and an arrow around it.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using GALSAZA.Core.Models;
using static Android.Widget.AbsListView;

namespace HC24Android
{
    public class TagsAdapter : SearchAdapter
    {
        public TagsAdapter(LayoutInflater layoutInflater, IMobileSearchable[] items, int layoutResource, Context context)
            : base(layoutInflater, items, layoutResource, context)
        {
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = base.GetView(position, convertView, parent);

            TextView txtTagNumber = view.FindViewById<TextView>(Resource.Id.txtTagNumber);
            // Every item must be an UnassignedTagReportRecord, or this cast throws.
            txtTagNumber.Text = ((UnassignedTagReportRecord)Items[position]).ScrTagNumber.ToString();
            txtTagNumber.SetTypeface(TypefaceFactory.GetInstance().GuardianSansRegular, TypefaceStyle.Normal);
            // The arguments are left, top, right and bottom: the tag icon goes before the number,
            // the arrow after it, and nothing above or below.
            txtTagNumber.SetCompoundDrawablesWithIntrinsicBounds(view.Resources.GetDrawable(Resource.Drawable.tag_icon_white), null, view.Resources.GetDrawable(Resource.Drawable.arrow_right), null);

            return view;
        }
    }
}
