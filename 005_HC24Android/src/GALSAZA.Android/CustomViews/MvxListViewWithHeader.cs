using Android.Content;
using Android.Util;
using MvvmCross.Platforms.Android.Binding.Views;

namespace HC24Android
{
    /// <summary>
    /// The drawer's list: the local:MvxHeaderTemplate layout on top, then the bound items.
    /// </summary>
    public class MvxListViewWithHeader : MvxListView
    {
        public MvxListViewWithHeader(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var header = attrs.GetAttributeValue(null, "MvxHeaderTemplate");
            if (header != null)
                AddHeaderView(Android.Views.LayoutInflater.From(context).Inflate(context.Resources.GetIdentifier(header, null, context.PackageName), null));
        }
    }
}
