// Stand-in for Android.Views.ActionMode (the platform action mode; the app uses AndroidX's).
namespace Android.Views
{
	public abstract partial class ActionMode : Java.Lang.Object
	{
		public abstract string Title { get; set; }
		public abstract void Finish ();
		public abstract void Invalidate ();

		public partial interface ICallback : Android.Runtime.IJavaObject
		{
			bool OnActionItemClicked (ActionMode mode, IMenuItem item);
			bool OnCreateActionMode (ActionMode mode, IMenu menu);
			void OnDestroyActionMode (ActionMode mode);
			bool OnPrepareActionMode (ActionMode mode, IMenu menu);
		}
	}
}
