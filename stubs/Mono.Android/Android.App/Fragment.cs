// Stand-in for Android.App.Fragment (Android host): a part of an activity's screen, with the lifecycle its FragmentManager gives it.
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
	[Register ("android/app/Fragment", DoNotGenerateAcw = true)]
	public partial class Fragment : Java.Lang.Object, AndroidHost.IHostedFragment
	{
		public Fragment ()
		{
		}

		public Activity Activity { get; private set; }
		public Context Context => Activity;
		public View View { get; private set; }
		public Bundle Arguments { get; set; }
		public bool HasOptionsMenu { get; set; }
		public bool RetainInstance { get; set; }
		public bool IsAdded => Activity != null;
		public bool IsResumed { get; private set; }
		public bool IsRemoving { get; private set; }
		public Android.Content.Res.Resources Resources => Activity?.Resources ?? Android.Content.Res.Resources.Instance;
		public FragmentManager FragmentManager => Activity?.FragmentManager;

		public virtual void OnAttach (Context context) { }
		public virtual void OnCreate (Bundle savedInstanceState) { }
		public virtual View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
		public virtual void OnViewCreated (View view, Bundle savedInstanceState) { }
		public virtual void OnActivityCreated (Bundle savedInstanceState) { }
		public virtual void OnStart () { }
		public virtual void OnResume () { }
		public virtual void OnPause () { }
		public virtual void OnStop () { }
		public virtual void OnDestroyView () { }
		public virtual void OnDestroy () { }
		public virtual void OnDetach () { }
		public virtual void OnSaveInstanceState (Bundle outState) { }

		public void StartActivity (Intent intent) => Activity.StartActivity (intent);

		void AndroidHost.IHostedFragment.PerformAdd (Activity activity, ViewGroup container)
		{
			IsRemoving = false;
			if (Activity == null) {
				Activity = activity;
				OnAttach (activity);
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
			IsRemoving = destroy;
			if (IsResumed) {
				IsResumed = false;
				OnPause ();
				OnStop ();
			}
			if (View != null) {
				container?.RemoveView (View);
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
