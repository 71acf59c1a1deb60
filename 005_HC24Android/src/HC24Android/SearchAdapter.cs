using Android.Content;
using Android.Views;
using Android.Widget;
using GALSAZA.Core.Models;

namespace HC24Android
{
    /// <summary>
    /// The base of the app's list adapters: one row of the given layout per searchable item.
    /// </summary>
    public class SearchAdapter : BaseAdapter
    {
        private readonly LayoutInflater _layoutInflater;
        private readonly int _layoutResource;

        public SearchAdapter(LayoutInflater layoutInflater, IMobileSearchable[] items, int layoutResource, Context context)
        {
            _layoutInflater = layoutInflater;
            _layoutResource = layoutResource;
            Items = items ?? new IMobileSearchable[0];
            Context = context;
        }

        public IMobileSearchable[] Items { get; set; }
        public Context Context { get; }

        public override int Count => Items.Length;

        public override Java.Lang.Object GetItem(int position) => null;

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            return convertView ?? _layoutInflater.Inflate(_layoutResource, null);
        }
    }
}
