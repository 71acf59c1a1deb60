// Stand-in for Google.Android.Material.Navigation.NavigationBarView (material): a bar of menu items, one selected.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Google.Android.Material.Navigation
{
	public partial class NavigationBarView : global::Android.Widget.FrameLayout
	{
		IOnItemSelectedListener listener;
		int selected;

		public NavigationBarView (Context context) : base (context)
		{
		}

		public NavigationBarView (Context context, IAttributeSet attrs) : base (context)
		{
		}

		public IMenu Menu { get; } = new AndroidHost.Menu ();

		public int SelectedItemId {
			get => selected;
			set {
				var item = Menu.FindItem (value);
				if (item != null && (listener == null || listener.OnNavigationItemSelected (item)))
					selected = value;
			}
		}

		public void SetOnItemSelectedListener (IOnItemSelectedListener listener) => this.listener = listener;

		[Register ("com/google/android/material/navigation/NavigationBarView$OnItemSelectedListener", DoNotGenerateAcw = true)]
		public partial interface IOnItemSelectedListener : IJavaObject
		{
			bool OnNavigationItemSelected (IMenuItem item);
		}
	}
}
