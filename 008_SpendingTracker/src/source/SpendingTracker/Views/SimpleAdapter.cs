/*
 * Adapter that shows one fixed-size icon for each string in the given array. Each holder resolves
 * its drawable by name at bind time. Tapping an icon sets an Ok result carrying the icon name and
 * finishes the host activity.
 */
using Android.OS;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using AndroidX.Fragment.App;
using SpendingTracker.Utilities;

namespace SpendingTracker.Views
{
    public class SimpleAdapter : RecyclerView.Adapter
    {
        Activity activity;
        string[] icons;

        public SimpleAdapter(Activity activity, string[] icons)
        {
            this.activity = activity;
            this.icons = icons;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = activity.LayoutInflater.Inflate(Resource.Layout.simple_list_item_1, parent, false);
            // Every cell is forced to 46×46 dp, converted to pixels by Utils.getDP, whatever sizes
            // the item layout declares.
            itemView.LayoutParameters = new LinearLayout.LayoutParams(Utils.getDP(46), Utils.getDP(46));

            return new SimpleViewHolder(itemView, activity);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            string icon = icons[position];
            ((SimpleViewHolder)holder).bindIcon(icon);
        }

        public override int ItemCount => icons.Length;

        public class SimpleViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
        {
            private Activity activity;
            public ImageView imageView;
            private string icon;

            public SimpleViewHolder(View view, Activity activity) : base(view)
            {
                this.activity = activity;
                imageView = (ImageView)view.FindViewById(Resource.Id.imageView);

                view.SetOnClickListener(this);
            }

            public void bindIcon(string icon)
            {
                this.icon = icon;

                string iconImageName = "drawable/" + Utils.iconImageName(icon);
                // The drawable is looked up by name at runtime; GetIdentifier returns 0 when no
                // resource matches.
                int resourceId = Android.App.Application.Context.Resources.GetIdentifier(iconImageName, null, Android.App.Application.Context.PackageName);
                imageView.SetImageResource(resourceId);
                imageView.SetColorFilter(Utils.getColour(Resource.Color.colorButtonText));
            }

            /// <summary>
            /// The result intent carries the icon name under "icon" and a requestCode extra of 1.
            /// Setting it before Finish delivers it to whichever activity started this one for a
            /// result.
            /// </summary>
            public void OnClick(View v)
            {
                Intent data = new Intent(activity, typeof(CategoryIconsActivity));
                data.PutExtra("icon", icon);
                data.PutExtra("requestCode", 1);
                activity.SetResult(Result.Ok, data);
                activity.Finish();
            }
        }
    }

}
