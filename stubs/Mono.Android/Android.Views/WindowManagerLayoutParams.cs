// Stand-in for Android.Views.WindowManagerLayoutParams: a window's size and flags.

namespace Android.Views
{
	public partial class WindowManagerLayoutParams : ViewGroup.LayoutParams
	{
		public WindowManagerLayoutParams () : base (MatchParent, MatchParent)
		{
		}

		public WindowManagerFlags Flags { get; set; }

		public int CopyFrom (WindowManagerLayoutParams o)
		{
			Width = o.Width;
			Height = o.Height;
			Flags = o.Flags;
			return 0;
		}
	}
}
