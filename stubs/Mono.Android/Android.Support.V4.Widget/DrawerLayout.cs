// Stand-in for Android.Support.V4.Widget.DrawerLayout: its first child is the content, the others are drawers, shown (Visible) only while open.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.Widget
{
	[Register ("android/support/v4/widget/DrawerLayout", DoNotGenerateAcw = true)]
	public partial class DrawerLayout : ViewGroup
	{
		public const int LockModeLockedClosed = 1;

		IDrawerListener listener;

		public DrawerLayout (Context context) : base (context)
		{
		}

		public DrawerLayout (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public partial interface IDrawerListener : IJavaObject
		{
			void OnDrawerClosed (global::Android.Views.View drawerView);
			void OnDrawerOpened (global::Android.Views.View drawerView);
			void OnDrawerSlide (global::Android.Views.View drawerView, float slideOffset);
			void OnDrawerStateChanged (int newState);
		}

		public int DrawerLockMode { get; private set; }

		public override void AddView (global::Android.Views.View child, int index)
		{
			base.AddView (child, index);
			if (ChildCount > 1)
				child.Visibility = ViewStates.Gone;
		}

		public bool IsDrawerOpen (global::Android.Views.View drawer) => drawer.Visibility == ViewStates.Visible;
		public bool IsDrawerOpen (int gravity) => Drawer != null && IsDrawerOpen (Drawer);

		global::Android.Views.View Drawer => GetChildAt (1);

		public void OpenDrawer (global::Android.Views.View drawer)
		{
			if (IsDrawerOpen (drawer))
				return;
			drawer.Visibility = ViewStates.Visible;
			listener?.OnDrawerOpened (drawer);
		}

		public void OpenDrawer (int gravity) => OpenDrawer (Drawer);

		public void CloseDrawer (global::Android.Views.View drawer)
		{
			if (!IsDrawerOpen (drawer))
				return;
			drawer.Visibility = ViewStates.Gone;
			listener?.OnDrawerClosed (drawer);
		}

		public void CloseDrawer (int gravity) => CloseDrawer (Drawer);

		public void SetDrawerListener (IDrawerListener listener) => this.listener = listener;
		public void SetDrawerShadow (int shadowDrawable, int gravity) { }
		public void SetDrawerLockMode (int lockMode) => DrawerLockMode = lockMode;

		protected override void OnLayout (bool changed, int l, int t, int r, int b) { }
	}
}
