// Stand-in for Android.Views.LayoutInflater (Android host): builds views from the app's Resources/layout XML
// (AndroidHost.LayoutLoader).
using System;
using Android.Content;
using Android.Runtime;

namespace Android.Views
{
	[Register ("android/view/LayoutInflater", DoNotGenerateAcw = true)]
	public partial class LayoutInflater : Java.Lang.Object
	{
		public LayoutInflater (Context context)
		{
			Context = context;
		}

		protected LayoutInflater (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public Context Context { get; }

		public static LayoutInflater From (Context context) => new LayoutInflater (context);

		public View Inflate (int resource, ViewGroup root) => Inflate (resource, root, root != null);

		public View Inflate (int resource, ViewGroup root, bool attachToRoot)
		{
			if (root != null && attachToRoot && AndroidHost.LayoutLoader.Merge (Context, resource, root))
				return root;
			var view = AndroidHost.LayoutLoader.Inflate (Context, resource, null);
			if (root != null && attachToRoot) {
				root.AddView (view);
				return root;
			}
			return view;
		}
	}
}
