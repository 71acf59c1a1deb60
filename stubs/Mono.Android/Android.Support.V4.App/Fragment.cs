// Stand-in for Android.Support.V4.App.Fragment (Android host): a part of an activity's screen, with the lifecycle its FragmentManager gives it.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V4.App
{
	[Register ("android/support/v4/app/Fragment", DoNotGenerateAcw = true)]
	public partial class Fragment : Java.Lang.Object, AndroidHost.IHostedFragment
	{
		public Fragment ()
		{
		}

		public FragmentActivity Activity { get; internal set; }
		public Context Context => Activity;
		public global::Android.Views.View View { get; private set; }
		public Bundle Arguments { get; set; }
		public bool HasOptionsMenu { get; set; }
		public bool RetainInstance { get; set; }
		public bool IsAdded => Activity != null;
		public bool IsResumed { get; private set; }
		public Android.Content.Res.Resources Resources => Activity?.Resources ?? Android.Content.Res.Resources.Instance;
		public FragmentManager FragmentManager => Activity?.SupportFragmentManager;
		public FragmentManager ChildFragmentManager { get; private set; }
		public Fragment ParentFragment { get; internal set; }
		public Java.Lang.Class Class => new Java.Lang.Class (GetType ());

		public virtual void OnAttach (Context context)
		{
			if (context is Android.App.Activity activity)
				OnAttach (activity);
		}

		public virtual void OnAttach (Android.App.Activity activity) { }
		public virtual void OnCreate (Bundle savedInstanceState) { }
		public virtual global::Android.Views.View OnCreateView (global::Android.Views.LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
		public virtual void OnViewCreated (global::Android.Views.View view, Bundle savedInstanceState) { }
		public virtual void OnActivityCreated (Bundle savedInstanceState) { }
		public virtual void OnStart () { }
		public virtual void OnResume () { }
		public virtual void OnPause () { }
		public virtual void OnStop () { }
		public virtual void OnDestroyView () { }
		public virtual void OnDestroy () { }
		public virtual void OnDetach () { }
		public virtual void OnCreateOptionsMenu (IMenu menu, MenuInflater inflater) { }
		public virtual bool OnOptionsItemSelected (IMenuItem item) => false;

		public void StartActivity (Intent intent) => Activity.StartActivity (intent);

		// Added to a container: attach and create once, then a fresh view each time it is shown.
		void AndroidHost.IHostedFragment.PerformAdd (Android.App.Activity host, ViewGroup container)
		{
			var activity = (FragmentActivity) host;
			if (Activity == null) {
				Activity = activity;
				ChildFragmentManager = new FragmentManager (activity) { Parent = this };
				OnAttach ((Context) activity);
				OnCreate (null);
			}
			View = OnCreateView (activity.LayoutInflater, container, null);
			if (View != null) {
				container.RemoveAllViews ();
				container.AddView (View);
				OnViewCreated (View, null);
			}
			OnActivityCreated (null);
			OnStart ();
			IsResumed = true;
			OnResume ();
		}

		void AndroidHost.IHostedFragment.PerformRemove (ViewGroup container, bool destroy)
		{
			if (IsResumed) {
				IsResumed = false;
				OnPause ();
				OnStop ();
			}
			if (View != null) {
				ChildFragmentManager.DestroyAll ();
				container.RemoveView (View);
				OnDestroyView ();
				View = null;
			}
			if (destroy && Activity != null) {
				OnDestroy ();
				OnDetach ();
				Activity = null;
			}
		}
	}
}
