// Stand-in for MvvmCross.Platforms.Android.Binding.Views.MvxListView / MvxAdapter: a list whose items are the bound
// ItemsSource, each shown with the local:MvxItemTemplate layout bound to the item; a tap runs the ItemClick command.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    public class MvxListView : ListView
    {
        private IEnumerable _itemsSource;

        public MvxListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var template = attrs?.GetAttributeValue(null, "MvxItemTemplate");
            ItemTemplateId = template != null ? AndroidHost.Host.Resources.Ref(template) : 0;
            Adapter = new MvxAdapter(this);
            base.ItemClick += (s, e) =>
            {
                var item = ((MvxAdapter)Adapter).GetRawItem(e.Position - HeaderViewsCount);
                if (ItemClick != null && ItemClick.CanExecute(item))
                    ItemClick.Execute(item);
            };
        }

        public int ItemTemplateId { get; set; }

        public new ICommand ItemClick { get; set; }

        public IEnumerable ItemsSource
        {
            get { return _itemsSource; }
            set
            {
                if (_itemsSource is INotifyCollectionChanged old)
                    old.CollectionChanged -= OnCollectionChanged;
                _itemsSource = value;
                if (_itemsSource is INotifyCollectionChanged now)
                    now.CollectionChanged += OnCollectionChanged;
                ((MvxAdapter)Adapter).NotifyDataSetChanged();
            }
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => ((MvxAdapter)Adapter).NotifyDataSetChanged();
    }

    public class MvxAdapter : BaseAdapter
    {
        private readonly MvxListView _list;

        public MvxAdapter(MvxListView list)
        {
            _list = list;
        }

        private List<object> Items => _list.ItemsSource?.Cast<object>().ToList() ?? new List<object>();

        public object GetRawItem(int position) => position >= 0 && position < Items.Count ? Items[position] : null;

        public override int Count => Items.Count;

        public override Java.Lang.Object GetItem(int position) => null;

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var context = new MvxBindingContext();
            var view = MvxAndroidBindingContextHelpers.BindingInflate(_list.Context, context, _list.ItemTemplateId, null);
            context.DataContext = GetRawItem(position);
            return view;
        }
    }
}
