// Stand-in for AndroidX.AppCompat.View.ActionMode (androidx.appcompat): the contextual action bar of a multi-select; its
// menu is inflated by the callback; Finish ends it.
using System;
using Android.Views;

namespace AndroidX.AppCompat.View
{
	public partial class ActionMode : Java.Lang.Object
	{
		readonly ICallback callback;
		readonly Action ended;

		internal ActionMode (ICallback callback, Action ended)
		{
			this.callback = callback;
			this.ended = ended;
		}

		public IMenu Menu { get; } = new AndroidHost.Menu ();
		public MenuInflater MenuInflater => new MenuInflater ();
		public string Title { get; set; }
		public bool Finished { get; private set; }

		public void Invalidate () => callback.OnPrepareActionMode (this, Menu);

		public void Finish ()
		{
			if (Finished)
				return;
			Finished = true;
			ended ();
			callback.OnDestroyActionMode (this);
		}

		// The action bar item tapped.
		public bool Click (IMenuItem item) => callback.OnActionItemClicked (this, item);

		public partial interface ICallback : Android.Runtime.IJavaObject
		{
			bool OnActionItemClicked (ActionMode mode, IMenuItem item);
			bool OnCreateActionMode (ActionMode mode, IMenu menu);
			void OnDestroyActionMode (ActionMode mode);
			bool OnPrepareActionMode (ActionMode mode, IMenu menu);
		}
	}
}
