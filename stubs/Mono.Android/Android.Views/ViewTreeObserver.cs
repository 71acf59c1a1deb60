// Stand-in for Android.Views.ViewTreeObserver: nothing is laid out, so GlobalLayout never fires.
using System;

namespace Android.Views
{
	public partial class ViewTreeObserver : Java.Lang.Object
	{
		public event EventHandler GlobalLayout;

		internal void RaiseGlobalLayout () => GlobalLayout?.Invoke (this, EventArgs.Empty);
	}
}
